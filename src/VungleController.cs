/*
 * Subscribes to the Vungle ad-end event and starts Vungle with the Android and iOS IDs from
 * PluginsConfiguration. ShowVideoAd mutes music and plays an ad when one is available, returning
 * false otherwise. The ad-end event turns the music back on.
 */
using UnityEngine;

public class VungleController : MonoBehaviour {
    public static VungleController instance;
	// Use this for initialization
	void Awake () {
        instance = this;
    }
   
	// Use this for initialization
	void Start () {
        // The handler is attached before init, and OnDestroy removes it.
        Vungle.onAdEndedEvent += OnVungleAdWatched;
        Vungle.init(PluginsConfiguration.vungleAndroidId, PluginsConfiguration.vungleIOSId);
    }

    void OnDestroy() {
        Vungle.onAdEndedEvent -= OnVungleAdWatched;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public bool ShowVideoAd() {
        if (Vungle.isAdvertAvailable()) {
            GameManager.instance.MusicOff();
            // Music is turned off before playing, and OnVungleAdWatched restores it when the ad
            // ends.
            Vungle.playAd(false, string.Empty);
            return true;
        } else {
            return false;
        }
    }

    void OnVungleAdWatched() {
        GameManager.instance.MusicOn();
    }
}
