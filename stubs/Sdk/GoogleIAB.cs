// Stand-in for the Google Play billing plugin (Prime31 GoogleIAB): billing is supported, and it answers
// unpaid: nothing is owned unless a test's own call to purchaseProduct buys it. Consuming an owned
// product succeeds; anything else fails.
using System;
using System.Collections.Generic;
using System.Linq;

public class GooglePurchase {
    public enum GooglePurchaseState { Purchased, Canceled, Refunded }

    public string productId;
    public GooglePurchaseState purchaseState;
}

public class GoogleSkuInfo {
    public string productId;
}

// Its callbacks are plain delegates so that GoogleIAB can raise them.
public static class GoogleIABManager {
    public static Action billingSupportedEvent;
    public static Action<string> billingNotSupportedEvent;
    public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static Action<string> queryInventoryFailedEvent;
    public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
    public static Action<GooglePurchase> purchaseSucceededEvent;
    public static Action<string> purchaseFailedEvent;
    public static Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static Action<string> consumePurchaseFailedEvent;
}

public static class GoogleIAB {
    static readonly List<GooglePurchase> owned = new List<GooglePurchase>();

    public static void setAutoVerifySignatures(bool shouldVerify) { }

    public static void init(string publicKey) { GoogleIABManager.billingSupportedEvent?.Invoke(); }

    public static void queryInventory(string[] skus) {
        List<GooglePurchase> purchases = owned.Where(p => skus.Contains(p.productId)).ToList();
        List<GoogleSkuInfo> info = skus.Select(s => new GoogleSkuInfo { productId = s }).ToList();
        GoogleIABManager.queryInventorySucceededEvent?.Invoke(purchases, info);
    }

    /// <summary>Buys a product. Only a test calls it.</summary>
    public static void purchaseProduct(string sku) {
        var purchase = new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased };
        owned.Add(purchase);
        GoogleIABManager.purchaseSucceededEvent?.Invoke(purchase);
    }

    public static void consumeProduct(string sku) {
        GooglePurchase purchase = owned.FirstOrDefault(p => p.productId == sku);
        if (owned.Remove(purchase)) GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(purchase);
        else GoogleIABManager.consumePurchaseFailedEvent?.Invoke(sku + " is not owned");
    }

    public static void consumeProducts(string[] skus) {
        foreach (string sku in skus) consumeProduct(sku);
    }
}
