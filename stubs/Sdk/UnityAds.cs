// Stand-in for Unity Ads (UnityEngine.Advertisements): supported here; a video is ready as AdStandIn's
// switch says.
using System;

namespace UnityEngine.Advertisements {
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions {
        public bool pause;
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement {
        public static bool isSupported = true;
        public static bool allowPrecache;

        public static void Initialize(string appId, bool testMode) { }

        public static bool isReady(string zoneId) { return AdStandIn.ready.Contains("unityads"); }

        public static void Show(string zoneId, ShowOptions options) {
            bool shown = AdStandIn.Show("unityads", "video");
            options?.resultCallback?.Invoke(shown ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
