/*
 * Starts the Chartboost plugin with the IDs from PluginsConfiguration and relays its events to the
 * rest of the game. An interstitial is shown at "Startup" as soon as one is cached. A failed
 * interstitial cache hands control to AdsController.ShowNextAd, so the next network can try.
 * ShowVideo mutes music and plays a cached rewarded video at the "None" location, and the failure
 * and finish events turn the music back on. Handlers are attached in OnEnable and detached in
 * OnDisable, so they only run while the component is enabled.
 */
using UnityEngine;
using Prime31;

public class ChartboostController : MonoBehaviour {

    public static ChartboostController instance;

    void Awake() {
        // The instance is assigned in Awake, so it is set before any Start method runs.
        instance = this;
        Chartboost.init(PluginsConfiguration.chartboostAndroidId, PluginsConfiguration.chartboostAndroidSignature,
        PluginsConfiguration.chartboostIOSId, PluginsConfiguration.chartboostIOSSiganture, true);
    }

    // Use this for initialization
    void Start() {
        // Caching here lets ShowVideo succeed later. The location must match the one ShowVideo
        // checks.
        Chartboost.cacheRewardedVideo("None");
    }

    #region BASIC CONTROL EVENTS

    void OnEnable() {
        Chartboost.didCacheInterstitialEvent += didCacheInterstitialEvent;
        Chartboost.didFailToCacheInterstitialEvent += didFailToCacheInterstitialEvent;
        Chartboost.didFinishInterstitialEvent += didFinishInterstitialEvent;
        Chartboost.didCacheMoreAppsEvent += didCacheMoreAppsEvent;
        Chartboost.didFailToCacheMoreAppsEvent += didFailToCacheMoreAppsEvent;
        Chartboost.didFinishMoreAppsEvent += didFinishMoreAppsEvent;

        //Rewarded video
        Chartboost.didCacheRewardedVideoEvent += didCacheRewardedVideoEvent;
        Chartboost.didFailToLoadRewardedVideoEvent += didFailToLoadRewardedVideoEvent;
        Chartboost.didFinishRewardedVideoEvent += didFinishRewardedVideoEvent;
        Chartboost.didCompleteRewardedVideoEvent += didCompleteRewardedVideoEvent;
    }

    void OnDisable() {
        Chartboost.didCacheInterstitialEvent -= didCacheInterstitialEvent;
        Chartboost.didFailToCacheInterstitialEvent -= didFailToCacheInterstitialEvent;
        Chartboost.didFinishInterstitialEvent -= didFinishInterstitialEvent;
        Chartboost.didCacheMoreAppsEvent -= didCacheMoreAppsEvent;
        Chartboost.didFailToCacheMoreAppsEvent -= didFailToCacheMoreAppsEvent;
        Chartboost.didFinishMoreAppsEvent -= didFinishMoreAppsEvent;

        //Rewarded video
        Chartboost.didCacheRewardedVideoEvent -= didCacheRewardedVideoEvent;
        Chartboost.didFailToLoadRewardedVideoEvent -= didFailToLoadRewardedVideoEvent;
        Chartboost.didFinishRewardedVideoEvent -= didFinishRewardedVideoEvent;
        Chartboost.didCompleteRewardedVideoEvent -= didCompleteRewardedVideoEvent;
    }

    void didCacheInterstitialEvent(string location) {
        Debug.Log("Chartboost: didCacheInterstitialEvent: " + location);
        // The interstitial is shown the moment caching finishes, whichever location was cached.
        Chartboost.showInterstitial("Startup");
    }

    void didFailToCacheInterstitialEvent(string location, string error) {
        Debug.Log("Chartboost: didFailToCacheInterstitialEvent: " + location + ", error: " + error);
        // Passing its own network name lets AdsController move on to the entry after Chartboost.
        AdsController.instance.ShowNextAd("chartboost");
    }

    void didFinishInterstitialEvent(string location, string reason) {
        Debug.Log("Chartboost: didFinishInterstitialEvent. Location: " + location + ", reason: " + reason);
    }

    void didCacheMoreAppsEvent(string location) {
        Debug.Log("Chartboost: didCacheMoreAppsEvent: " + location);
    }

    void didFailToCacheMoreAppsEvent(string location, string error) {
        Debug.Log("Chartboost: didFailToCacheMoreAppsEvent: " + location + ", error: " + error);
    }

    void didFinishMoreAppsEvent(string location, string reason) {
        Debug.Log("Chartboost: didFinishMoreAppsEvent. Location: " + location + ", reason: " + reason);
    }

    void didCacheRewardedVideoEvent(string location) {
        Debug.Log("Chartboost: didCacheRewardedVideoEvent: " + location);
    }

    void didFailToLoadRewardedVideoEvent(string location, string error) {
        Debug.Log("Chartboost: didFailToLoadRewardedVideoEvent: " + location + ", error: " + error);
        // ShowVideo turned the music off, so both failure and finish restore it.
        GameManager.instance.MusicOn();
    }

    void didFinishRewardedVideoEvent(string location, string reason) {
        Debug.Log("Chartboost: didFinishRewardedVideoEvent. Location: " + location + ", reason: " + reason);
        GameManager.instance.MusicOn();
    }

    /// <summary>
    /// The reward amount is only logged here.
    /// </summary>
    void didCompleteRewardedVideoEvent(int reward) {
        Debug.Log("Chartboost: didCompleteRewardedVideoEvent. Reward: " + reward);
    }

    #endregion

    public bool ShowVideo() {
        // Returning false without showing anything lets the caller try another network.
        if (Chartboost.hasCachedRewardedVideo("None")) {
            GameManager.instance.MusicOff();
            Chartboost.showRewardedVideo("None");
            return true;
        } else {
            return false;
        }
    }
}
