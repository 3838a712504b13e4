/*
 * Starts Playhaven with the Android token and secret and sends an app-open request at startup and
 * on every resume. ShowAd requests "more_games" content. A failed content request, or content
 * dismissed with "NoContentTriggeredDismiss", returns control to
 * AdsController.ShowNextAd("playhaven") so the next network is tried. Event handlers are attached
 * only while the component is enabled.
 */
using UnityEngine;
using MiniJSON;
using System;

public class PlayHavenController : MonoBehaviour {
    public static PlayHavenController instance;

    void Awake() {
        instance = this;
        Playhaven.init(PluginsConfiguration.PlayhavenandroidAppToken, PluginsConfiguration.PlayhavenandroidAppSecret, null);
        Playhaven.requestAppOpen();
	}

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ShowAd() {
        Playhaven.sendContentRequest("more_games", true, true, null);
    }

    void OnApplicationPause(bool pauseStatus) {
        // Unity passes false when the app resumes, so each return to the foreground sends a new
        // app-open request.
        if (pauseStatus == false) {
            Playhaven.requestAppOpen();
        }
    }

    void OnEnable() {
        PlayhavenManager.contentRequestFailedEvent += contentRequestFailedEvent;
        PlayhavenManager.openRequestFailedEvent += openRequestFailedEvent;
        PlayhavenManager.contentDismissedEvent += contentDismissedEvent;
    }

    void OnDisable() {
        PlayhavenManager.contentRequestFailedEvent -= contentRequestFailedEvent;
        PlayhavenManager.openRequestFailedEvent -= openRequestFailedEvent;
        PlayhavenManager.contentDismissedEvent -= contentDismissedEvent;
    }

    void contentRequestFailedEvent(string placement, string error) {
        Debug.Log(string.Format("contentRequestFailedEvent. placement: {0}, error: {1}", placement, error));
        AdsController.instance.ShowNextAd("playhaven");
    }

    void openRequestFailedEvent(string error) {
        Debug.Log("openRequestFailedEvent: " + error);
    }

    void contentDismissedEvent(string placement, string dismissType) {
        Debug.Log(string.Format("contentDismissedEvent. placement: {0}, dismissType: {1}", placement, dismissType));
        Debug.Log("Dismiss Type: " + dismissType);
        // Only a dismissal caused by missing content counts as a failure. Other dismissals do not
        // fall through to the next network.
        if (dismissType == "NoContentTriggeredDismiss"){
            AdsController.instance.ShowNextAd("playhaven");
        }
    }
}
