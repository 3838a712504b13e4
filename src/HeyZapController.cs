/*
 * Starts HeyZap with the publisher ID and registers listeners for interstitial and video display
 * states, which arrive as strings. A failed interstitial passes control to
 * AdsController.ShowNextAd("heyzap"), and availability reports update the fetched flag. The video
 * listener mutes music while ad audio plays and restores it afterwards. Start fetches the first
 * video, and ShowVideo shows it and immediately fetches the next.
 */
using UnityEngine;

public class HeyZapController : MonoBehaviour {

    public static HeyZapController instance;
    /// <summary>
    /// Records whether the last interstitial report was "available" (true) or "fetched_failed"
    /// (false).
    /// </summary>
    private bool fetched;

    void Awake() {
        instance = this;
        HeyzapAds.start(PluginsConfiguration.HeyZapPublisherID, HeyzapAds.FLAG_NO_OPTIONS);
        // Each state string is tested separately. Only "failed", "available" and "fetched_failed"
        // change anything.
        HZInterstitialAd.AdDisplayListener interstitialAdDisplayListener = delegate (string adState, string adTag) {
            if (adState.Equals("show")) {

            }
            if (adState.Equals("hide")) {

            }
            if (adState.Equals("click")) {

            }
            if (adState.Equals("failed")) {
                AdsController.instance.ShowNextAd("heyzap");
            }
            if (adState.Equals("available")) {
                fetched = true;
            }
            if (adState.Equals("fetched_failed")) {
                fetched = false;
            }
            if (adState.Equals("audio_starting")) {

            }
            if (adState.Equals("audio_finished")) {

            }
        };

        HZInterstitialAd.setDisplayListener(interstitialAdDisplayListener);

        HZVideoAd.AdDisplayListener videoAdDisplayListener = delegate (string adState, string adTag) {
            if (adState.Equals("show")) {

            }
            if (adState.Equals("hide")) {

            }
            if (adState.Equals("click")) {

            }
            if (adState.Equals("failed")) {

            }
            if (adState.Equals("available")) {
                Debug.Log("HeyZap: Video ad fetched");
            }
            if (adState.Equals("fetched_failed")) {
                Debug.Log("HeyZap: Video ad fetching failed");
            }
            // Music follows the ad's audio events, not its show and hide states.
            if (adState.Equals("audio_starting")) {
                GameManager.instance.MusicOff();
            }
            if (adState.Equals("audio_finished")) {
                GameManager.instance.MusicOn();
            }
        };
        
        HZVideoAd.setDisplayListener(videoAdDisplayListener);

    }
	// Use this for initialization
	void Start () {
        HZVideoAd.fetch("default");

    }
	
	// Update is called once per frame
	void Update () {
        
    }

    /// <summary>
    /// Shows directly, with no availability check, unlike ShowVideo.
    /// </summary>
    public void ShowAd() {
        HZInterstitialAd.show("default");
    }

    public bool ShowVideo() {
        if (HZVideoAd.isAvailable("default")) {
            HZVideoAd.show("default");
            // Fetching right after showing prepares a video for the next call.
            HZVideoAd.fetch("default");
            return true;
        } else {
            return false;
        }
    }
}
