/*
 * Initialises Unity Ads on supported platforms with the Android game ID and test mode off.
 * ShowVideoAd shows the default placement when it is ready and pauses the game while it plays. It
 * returns false otherwise, so the caller can try another network.
 */
using UnityEngine;

public class UnityAdsController : MonoBehaviour {
    public static UnityAdsController instance;
    void Awake() {
        instance = this;
        if (UnityEngine.Advertisements.Advertisement.isSupported) {
            UnityEngine.Advertisements.Advertisement.allowPrecache = true;
            UnityEngine.Advertisements.Advertisement.Initialize(PluginsConfiguration.UnityAdsGameIDAndroid, false);
        }
        else {
            Debug.Log("Platform not supported");
        }
    }
	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public bool ShowVideoAd() {
        if (UnityEngine.Advertisements.Advertisement.isReady(null)) {
            UnityEngine.Advertisements.ShowOptions options = new UnityEngine.Advertisements.ShowOptions();
            options.pause = true;
            // The result is compared by its name string, but every branch is empty, so the result
            // is only logged.
            options.resultCallback = (UnityEngine.Advertisements.ShowResult result) => {
                Debug.Log(result.ToString());
                if (result.ToString() == "Failed") {
                } else if (result.ToString() == "Skipped") {
                } else if (result.ToString() == "Finished") {
                }
            };
            UnityEngine.Advertisements.Advertisement.Show(null, options);
            return true;
        } else {
            return false;
        }
    }
}
