/*
 * Bridges the AdColony video plugin to the game. Start configures the plugin from
 * PluginsConfiguration and subscribes to video-finished events, and OnDestroy unsubscribes.
 * ShowVideoAd mutes music before playing, and the finish callback turns it back on.
 */
using UnityEngine;

public class AdColonyController : MonoBehaviour {
    public static AdColonyController instance;

    void Awake()
    {
        instance = this;
    }

	// Use this for initialization
	void Start () {
		AdColony.OnAdAvailabilityChange = (available, zoneId) => { };
		AdColony.OnVideoFinished += OnAdColonyAdWatched;
		AdColony.Configure(PluginsConfiguration.adColonyAppVersion, PluginsConfiguration.adColonyAndroidAppId, PluginsConfiguration.adColonyAndroidZoneId);
	}
	
	void OnDestroy(){
		AdColony.OnVideoFinished -= OnAdColonyAdWatched;
	}
	
	private void OnAdColonyAdWatched(bool watched){
        GameManager.instance.MusicOn();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public bool ShowVideoAd(){
		// Availability is checked first so that music is muted only when a video will really play.
		// The false result lets the caller fall through to another network.
		string zoneId = PluginsConfiguration.adColonyAndroidZoneId;
		if(AdColony.IsVideoAvailable(zoneId)){
            GameManager.instance.MusicOff();
			AdColony.ShowVideoAd(zoneId);
			return true;
		}
		else{
			return false;
		}
	}
}
