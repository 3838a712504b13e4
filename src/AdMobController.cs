/*
 * Drives AdMob banners and interstitials. Every entry point does nothing while the "ra" preference
 * is 1. ShowAd only requests an interstitial, and the received-event handler registered in Awake
 * displays it as soon as it loads. Banners are created at the bottom centre and destroyed when a
 * level other than the main menu loads.
 */
using UnityEngine;
using Prime31;

public class AdMobController : SingletonBehaviour<AdMobController> {
	
	public bool testing = false;
	
	void Start () {
		ShowBanner();
	}
	
	void Awake () {
		
		if(PlayerPrefs.GetInt("ra",0) == 1){
			return;
		}
		
		AdMob.receivedAdEvent += () =>
		{
		};
		
		AdMob.failedToReceiveAdEvent += ( error ) =>
		{
		};
		
		AdMob.interstitialReceivedAdEvent += () =>
		{
			// This is where the requested interstitial is actually shown, since ShowAd only asks
			// for one.
			AdMob.displayInterstital();
		};
		
		AdMob.interstitialFailedToReceiveAdEvent += ( error ) =>
		{
		};
		
	}
	
	private bool bannerShown = false, interstitialShown = false;
	
	public void ShowAd(){
		
		if(PlayerPrefs.GetInt("ra",0) == 1){
			return;
		}
		
		AdMob.requestInterstital(PluginsConfiguration.adMobAndroidInterstitialId, PluginsConfiguration.adMobIOSInterstitialId);
	}
	
	public void ShowBanner(){
		if(PlayerPrefs.GetInt("ra",0) == 1){
			return;
		}
		
		AdMob.createBanner(PluginsConfiguration.adMobIOSUnitId, PluginsConfiguration.adMobAndroidUnitId, AdMobBanner.SmartBanner, AdMobLocation.BottomCenter);
	}
	
	public void HideBanner(){
		if(PlayerPrefs.GetInt("ra",0) == 1){
			return;
		}
		
			AdMob.destroyBanner();
	}
	
	void OnLevelWasLoaded () {
        if (Application.loadedLevelName == "main menu")
        {
            // In the main menu the banner goes through AdsController, so that placement's
            // frequency check applies.
            AdsController.instance.ShowBanner(AdsController.main_menu_banner);
        }
        else {
            HideBanner();
        }
	}
}
