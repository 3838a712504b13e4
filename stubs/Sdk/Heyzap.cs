// Stand-in for the Heyzap SDK: interstitials and videos report their states to the display listener
// as AdStandIn's switch says.
public static class HeyzapAds {
    public const int FLAG_NO_OPTIONS = 0;

    public static void start(string publisherId, int options) { }
}

public static class HZInterstitialAd {
    public delegate void AdDisplayListener(string adState, string adTag);

    static AdDisplayListener listener;

    public static void setDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }

    public static void show(string tag) {
        if (AdStandIn.Show("heyzap", "interstitial")) {
            listener?.Invoke("show", tag);
            listener?.Invoke("hide", tag);
        }
        else listener?.Invoke("failed", tag);
    }
}

public static class HZVideoAd {
    public delegate void AdDisplayListener(string adState, string adTag);

    static AdDisplayListener listener;

    public static void setDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }

    public static void fetch(string tag) { listener?.Invoke(isAvailable(tag) ? "available" : "fetched_failed", tag); }

    public static bool isAvailable(string tag) { return AdStandIn.ready.Contains("heyzap"); }

    public static void show(string tag) {
        if (!AdStandIn.Show("heyzap", "video")) {
            listener?.Invoke("failed", tag);
            return;
        }
        foreach (string state in new[] { "show", "audio_starting", "audio_finished", "hide" }) listener?.Invoke(state, tag);
    }
}
