// Stand-in for the Playhaven plugin: a content request shows and is dismissed, or fails, as
// AdStandIn's switch says.
using System;

public static class Playhaven {
    public static void init(string token, string secret, string gcmProjectNumber) { }

    public static void requestAppOpen() { }

    public static void sendContentRequest(string placement, bool showsOverlayImmediately, bool shouldAnimate, string customDimensions) {
        if (AdStandIn.Show("playhaven", placement)) PlayhavenManager.contentDismissedEvent?.Invoke(placement, "CloseButtonTriggeredDismiss");
        else PlayhavenManager.contentRequestFailedEvent?.Invoke(placement, "no fill");
    }
}

// Its callbacks are plain delegates so that Playhaven can raise them.
public static class PlayhavenManager {
    public static Action<string, string> contentRequestFailedEvent;
    public static Action<string> openRequestFailedEvent;
    public static Action<string, string> contentDismissedEvent;
}
