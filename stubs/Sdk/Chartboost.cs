// Stand-in for the Chartboost plugin (Prime31): caching and showing answer from AdStandIn's switch.
using System;

namespace Prime31 {
    public static class Chartboost {
        public static event Action<string> didCacheInterstitialEvent;
        public static event Action<string, string> didFailToCacheInterstitialEvent;
        public static event Action<string, string> didFinishInterstitialEvent;
        public static event Action<string> didCacheMoreAppsEvent;
        public static event Action<string, string> didFailToCacheMoreAppsEvent;
        public static event Action<string, string> didFinishMoreAppsEvent;
        public static event Action<string> didCacheRewardedVideoEvent;
        public static event Action<string, string> didFailToLoadRewardedVideoEvent;
        public static event Action<string, string> didFinishRewardedVideoEvent;
        public static event Action<int> didCompleteRewardedVideoEvent;

        public static void init(string androidAppId, string androidSignature, string iosAppId, string iosSignature, bool shouldRequestInterstitialsInFirstSession) { }

        public static void cacheInterstitial(string location) {
            if (AdStandIn.ready.Contains("chartboost")) didCacheInterstitialEvent?.Invoke(location);
            else didFailToCacheInterstitialEvent?.Invoke(location, "no fill");
        }

        public static void showInterstitial(string location) {
            if (AdStandIn.Show("chartboost", "interstitial")) didFinishInterstitialEvent?.Invoke(location, "closed");
        }

        public static void cacheRewardedVideo(string location) {
            if (AdStandIn.ready.Contains("chartboost")) didCacheRewardedVideoEvent?.Invoke(location);
            else didFailToLoadRewardedVideoEvent?.Invoke(location, "no fill");
        }

        public static bool hasCachedRewardedVideo(string location) { return AdStandIn.ready.Contains("chartboost"); }

        public static void showRewardedVideo(string location) {
            if (!AdStandIn.Show("chartboost", "video")) return;
            didCompleteRewardedVideoEvent?.Invoke(1);
            didFinishRewardedVideoEvent?.Invoke(location, "closed");
        }
    }
}
