// Stand-in for the Vungle plugin: an advert is available as AdStandIn's switch says.
using System;

public static class Vungle {
    public static event Action onAdEndedEvent;

    public static void init(string androidAppId, string iosAppId) { }

    public static bool isAdvertAvailable() { return AdStandIn.ready.Contains("vungle"); }

    public static void playAd(bool incentivized, string user) {
        if (AdStandIn.Show("vungle", "video")) onAdEndedEvent?.Invoke();
    }
}
