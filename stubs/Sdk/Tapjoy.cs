// Stand-in for the Tapjoy SDK: a placement's content is ready as AdStandIn's switch says.
using System;

namespace TapjoyUnity {
    public class TJPlacement {
        public static event Action<TJPlacement> OnContentShow;
        public static event Action<TJPlacement> OnContentDismiss;

        public static TJPlacement CreatePlacement(string name) { return new TJPlacement(); }

        public void RequestContent() { }

        public bool IsContentReady() { return AdStandIn.ready.Contains("tapjoy"); }

        public void ShowContent() {
            if (!AdStandIn.Show("tapjoy", "video")) return;
            OnContentShow?.Invoke(this);
            OnContentDismiss?.Invoke(this);
        }
    }
}
