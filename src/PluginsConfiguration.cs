/*
 * Holds the IDs, keys and secrets that each plugin controller passes to its SDK at startup, as
 * static readonly strings read by field name. For example, ChartboostController reads the four
 * Chartboost fields, and ShopController reads googleIAPKey. Being readonly, the values are fixed
 * when the type initialises and cannot be reassigned at runtime. Pointing a network at a different
 * account means editing the matching field here.
 */
using UnityEngine;

public class PluginsConfiguration {
    /// <summary>
    /// ShopController passes this to GoogleIAB.init, after turning on automatic signature
    /// verification.
    /// </summary>
    public readonly static string googleIAPKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

    public readonly static string flurryIOSKey = "YOUR_FLURRY_IOS_KEY";
    public readonly static string flurryAndroidKey = "YOUR_FLURRY_ANDROID_KEY";

    /// <summary>
    /// VungleController passes the Android ID first and the iOS ID second to Vungle.init.
    /// </summary>
    public readonly static string vungleIOSId = "YOUR_VUNGLE_IOS_ID";
    public readonly static string vungleAndroidId = "YOUR_VUNGLE_ANDROID_ID";

    public readonly static string nextpeerIOSKey = "YOUR_NEXTPEER_IOS_KEY";
    public readonly static string nextpeerAndroidKey = "YOUR_NEXTPEER_ANDROID_KEY";

    public readonly static string adMobPublisherId = "YOUR_ADMOB_PUBLISHER_ID";
    public readonly static string adMobAndroidUnitId = "YOUR_ADMOB_ANDROID_UNIT_ID";
    public readonly static string adMobIOSUnitId = "YOUR_ADMOB_IOS_UNIT_ID";

    public readonly static string adMobAndroidInterstitialId = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";
    public readonly static string adMobIOSInterstitialId = "YOUR_ADMOB_IOS_INTERSTITIAL_ID";

    public readonly static string InMobiAppIDiOS = "YOUR_INMOBI_IOS_APP_ID";
    public readonly static string InMobiAppIDAndroid = "";

    public readonly static string MobileCoreDevHash = "YOUR_MOBILECORE_DEV_HASH";

    public readonly static string SupersoniciOSAppID = "YOUR_SUPERSONIC_IOS_APP_ID";
    public readonly static string SupersonicAndroidAppID = "";

    public readonly static string adColonyAppVersion = "1.0";
    public readonly static string adColonyAndroidAppId = "YOUR_ADCOLONY_ANDROID_APP_ID";
    public readonly static string adColonyAndroidZoneId = "YOUR_ADCOLONY_ANDROID_ZONE_ID";
    public readonly static string adColonyIOSAppId = "YOUR_ADCOLONY_IOS_APP_ID";
    public readonly static string adColonyIOSZoneId = "YOUR_ADCOLONY_IOS_ZONE_ID";

    public readonly static string everyplayRedirectURI = "https://m.everyplay.com/auth";
    public readonly static string everyplayClientId = "YOUR_EVERYPLAY_CLIENT_ID";
    public readonly static string everyplaySecret = "YOUR_EVERYPLAY_SECRET";

    public readonly static string tapJoyIOSId = "YOUR_TAPJOY_IOS_ID";
    public readonly static string tapJoyIOSSecret = "YOUR_TAPJOY_IOS_SECRET";

    public readonly static string tapJoyAndroidId = "YOUR_TAPJOY_ANDROID_ID";
    public readonly static string tapJoyAndroidSecret = "YOUR_TAPJOY_ANDROID_SECRET";

    /// <summary>
    /// ChartboostController passes both the Android and iOS pairs to Chartboost.init. Code must use
    /// the field names exactly as spelled here.
    /// </summary>
    public readonly static string chartboostIOSId = "YOUR_CHARTBOOST_IOS_ID";
    public readonly static string chartboostIOSSiganture = "YOUR_CHARTBOOST_IOS_SIGNATURE";

    public readonly static string chartboostAndroidId = "YOUR_CHARTBOOST_ANDROID_ID";
    public readonly static string chartboostAndroidSignature = "YOUR_CHARTBOOST_ANDROID_SIGNATURE";

    /// <summary>
    /// HeyZapController passes this to HeyzapAds.start together with FLAG_NO_OPTIONS.
    /// </summary>
    public readonly static string HeyZapPublisherID = "YOUR_HEYZAP_PUBLISHER_ID";

    /// <summary>
    /// UnityAdsController initialises with UnityAdsGameIDAndroid.
    /// </summary>
    public readonly static string UnityAdsGameIDAndroid = "YOUR_UNITYADS_ANDROID_GAME_ID";
    public readonly static string UnityAdsGameIDiOS = "YOUR_UNITYADS_IOS_GAME_ID";

    /// <summary>
    /// PlayHavenController passes the Android token and secret, with null as the third argument.
    /// </summary>
    public readonly static string PlayhavenandroidAppToken = "YOUR_PLAYHAVEN_ANDROID_TOKEN";
    public readonly static string PlayhavenandroidAppSecret = "YOUR_PLAYHAVEN_ANDROID_SECRET";
    public readonly static string PlayhaveniosAppToken = "YOUR_PLAYHAVEN_IOS_TOKEN";
    public readonly static string PlayhaveniosAppSecret = "YOUR_PLAYHAVEN_IOS_SECRET";
}
