// Stand-in for the AdColony plugin: a zone's video is available as AdStandIn's switch says.
using System;

public static class AdColony {
    public static Action<bool, string> OnAdAvailabilityChange;
    public static event Action<bool> OnVideoFinished;

    public static void Configure(string appVersion, string appId, params string[] zoneIds) { }

    public static bool IsVideoAvailable(string zoneId) { return AdStandIn.ready.Contains("adcolony"); }

    public static void ShowVideoAd(string zoneId) {
        if (AdStandIn.Show("adcolony", "video")) OnVideoFinished?.Invoke(true);
    }
}
