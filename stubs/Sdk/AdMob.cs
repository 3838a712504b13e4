// Stand-in for the AdMob plugin (Prime31): banners and interstitials answer from AdStandIn's switch.
using System;

namespace Prime31 {
    public enum AdMobBanner { SmartBanner }

    public enum AdMobLocation { BottomCenter }

    public static class AdMob {
        public static event Action receivedAdEvent;
        public static event Action<string> failedToReceiveAdEvent;
        public static event Action interstitialReceivedAdEvent;
        public static event Action<string> interstitialFailedToReceiveAdEvent;

        public static void createBanner(string iosUnitId, string androidUnitId, AdMobBanner type, AdMobLocation location) {
            if (AdStandIn.banner = AdStandIn.Show("admob", "banner")) receivedAdEvent?.Invoke();
            else failedToReceiveAdEvent?.Invoke("no fill");
        }

        public static void destroyBanner() { AdStandIn.banner = false; }

        public static void requestInterstital(string androidUnitId, string iosUnitId) {
            if (AdStandIn.ready.Contains("admob")) interstitialReceivedAdEvent?.Invoke();
            else interstitialFailedToReceiveAdEvent?.Invoke("no fill");
        }

        public static void displayInterstital() { AdStandIn.Show("admob", "interstitial"); }
    }
}
