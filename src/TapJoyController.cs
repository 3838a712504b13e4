/*
 * Creates a Tapjoy "video" placement and requests its content in Awake. ShowVideoAd shows the
 * content when it is ready and requests the next. Static show and dismiss events mute and restore
 * the game music.
 */
using TapjoyUnity;
using UnityEngine;

public class TapJoyController : MonoBehaviour {
    public static TapJoyController instance;
    private TJPlacement videoPlacement;
    // Use this for initialization
	void Awake () {
        instance = this;
        // These are static events, so OnDestroy removes the handlers to stop calls reaching a
        // destroyed controller.
        TJPlacement.OnContentShow += OnContentShow;
        TJPlacement.OnContentDismiss += OnContentDismiss;
        videoPlacement = TJPlacement.CreatePlacement("video");
        videoPlacement.RequestContent();
    }

    void OnDestroy() {
        TJPlacement.OnContentShow -= OnContentShow;
        TJPlacement.OnContentDismiss -= OnContentDismiss;
    }

    public bool ShowVideoAd() {
        if (videoPlacement.IsContentReady()) {
            videoPlacement.ShowContent();
            // Requesting again right after showing prepares content for the next call.
            videoPlacement.RequestContent();
            return true;
        }
        else {
            return false;
        }
        
    }

    public void OnContentShow(TJPlacement placement) {
        GameManager.instance.MusicOff();
    }

    public void OnContentDismiss(TJPlacement placement) {
        GameManager.instance.MusicOn();
    }
}
