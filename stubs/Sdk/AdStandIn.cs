// Not part of any SDK: the switches and the record that the ad network stand-ins in this folder share.
// A network has an ad ready only while its name is in ready (none at first); what the networks show
// is listed in shown. The host and the tests set and read them.
using System.Collections.Generic;

public static class AdStandIn {
    public static readonly HashSet<string> ready = new HashSet<string>();
    public static readonly List<string> shown = new List<string>();
    public static bool banner;

    public static void Reset() {
        ready.Clear();
        shown.Clear();
        banner = false;
    }

    internal static bool Show(string network, string what) {
        if (!ready.Contains(network)) return false;
        shown.Add(network + " " + what);
        UnityEngine.Debug.Log("Ad stand-in: " + network + " shows " + what);
        return true;
    }
}
