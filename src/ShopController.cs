/*
 * Handles Google Play in-app purchases. The first ShopController to wake survives scene loads, and
 * any later one destroys itself. Start subscribes to the billing events and initialises billing.
 * Billing support triggers an inventory query, owned purchases found there are consumed, and each
 * new successful purchase is consumed at once. Rewards are granted only in
 * ConsumePurchaseSucceeded, so new purchases and ones found by a query go through the same grant
 * path.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

public class ShopController : SingletonBehaviour<ShopController> {
    public static ShopController instance_;

    public bool debugMode;
    public bool forcePromotionAll;

    /// <summary>
    /// A static flag keeps its value across scene loads and instances, so it marks that a shop
    /// already exists.
    /// </summary>
    private static bool objectCreated = false;

    private void Awake() {
        if (!objectCreated) {
            instance_ = this;
            DontDestroyOnLoad(this.gameObject);
            objectCreated = true;
        } else {
            // Destroying the duplicate immediately removes it before its Start runs, so it never
            // subscribes to the events a second time.
            DestroyImmediate(this.gameObject);
        }
    }

    /// <summary>
    /// These IDs are sent in inventory queries and must match the cases in
    /// ConsumePurchaseSucceeded, or a product is consumed with no reward.
    /// </summary>
    public string[] productIdentifiers = { "coin_pack_1", "coin_pack_2", "coin_pack_3", "coin_pack_4", "remove_ads" };
    public string pendingProduct = string.Empty;

    private bool eventSet;
    public bool receivingProducts;
    public bool productsReceived;

    // Use this for initialization
    void Start() {
        if (!eventSet) {
            GoogleIABManager.purchaseSucceededEvent += PurchaseSuccesful;
            GoogleIABManager.purchaseFailedEvent += PurchaseFailed;
            GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += GoogleIABpurchaseCompleteAwaitingVerificationEvent;
            GoogleIABManager.consumePurchaseSucceededEvent += ConsumePurchaseSucceeded;
            GoogleIABManager.consumePurchaseFailedEvent += GoogleIABconsumePurchaseFailedEvent;
            GoogleIABManager.billingSupportedEvent += GoogleIABillingSupported;
            GoogleIABManager.billingNotSupportedEvent += GoogleIABillingNotSupported;
            GoogleIABManager.queryInventorySucceededEvent += GoogleIABQueryInventorySucceed;
            GoogleIABManager.queryInventoryFailedEvent += GoogleIABQueryInventoryFailed;
            // Signature verification is set before init.
            GoogleIAB.setAutoVerifySignatures(true);
            GoogleIAB.init(PluginsConfiguration.googleIAPKey);
            eventSet = true;
        }
    }

    /// <summary>
    /// Runs the same query as billing support, so any purchased item that has not been consumed is
    /// consumed and granted.
    /// </summary>
    public void RestorePurchases() {
        GoogleIAB.queryInventory(productIdentifiers);
    }

    private void GoogleIABillingSupported() {
        Debug.Log("GoogleIAB: Billing supported");
        // Querying as soon as billing is confirmed picks up purchases left unconsumed from earlier
        // sessions.
        GoogleIAB.queryInventory(productIdentifiers);
    }

    private void GoogleIABillingNotSupported(string error) {
        Debug.Log("GoogleIAB: Billing not supported => " + error);
    }

    private void GoogleIABQueryInventorySucceed(List<GooglePurchase> googlePurchase, List<GoogleSkuInfo> googleSkuInfo) {
        Debug.Log("GoogleIAB: Query inventory succeed");
        Debug.Log("Pruchases: " + googlePurchase.Count + " Skuses: " + googleSkuInfo.Count);
        if (googlePurchase.Count > 0) {
            List<string> products = new List<string>();
            foreach (GooglePurchase p in googlePurchase) {
                // Only purchases in the Purchased state are consumed. If none qualify, no consume
                // call is made.
                if (p.purchaseState == GooglePurchase.GooglePurchaseState.Purchased) {
                    products.Add(p.productId);
                }
            }
            if (products.Count > 0) {
                GoogleIAB.consumeProducts(products.ToArray());
            }
        }
    }

    private void GoogleIABQueryInventoryFailed(string error) {
        Debug.Log("GoogleIAB: Query inventory failed => " + error);
    }

    private void GoogleIABconsumePurchaseFailedEvent(string error) {
        Debug.Log("GoogleIAB: Consume error: " + error);
    }

    private void GoogleIABpurchaseCompleteAwaitingVerificationEvent(string info, string token) {
        Debug.Log("GoogleIABpurchaseCompleteAwaitingVerificationEvent");
        Debug.Log(info);
    }

    /// <summary>
    /// Rewards add to PlayerPrefs counters. For example, coin_pack_3 adds 25000 to "tg", 1 to "li",
    /// 2 to "nu" and 1 to "ni". remove_ads sets "ra" to 1 and does not refresh PanelCash. An
    /// unlisted product ID grants nothing.
    /// </summary>
    private void ConsumePurchaseSucceeded(GooglePurchase trans) {
        switch (trans.productId) {
            case "coin_pack_1": {
                    PlayerPrefs.SetInt("tg", PlayerPrefs.GetInt("tg", 0) + 12000);
                    PanelCash.instance.UpdateStats();
                    break;
                }
            case "coin_pack_2": {
                    PlayerPrefs.SetInt("tg", PlayerPrefs.GetInt("tg", 0) + 18000);
                    PanelCash.instance.UpdateStats();
                    break;
                }
            case "coin_pack_3": {
                    PlayerPrefs.SetInt("tg", PlayerPrefs.GetInt("tg", 0) + 25000);
                    PlayerPrefs.SetInt("li", PlayerPrefs.GetInt("li", 0) + 1);
                    PlayerPrefs.SetInt("nu", PlayerPrefs.GetInt("nu", 0) + 2);
                    PlayerPrefs.SetInt("ni", PlayerPrefs.GetInt("ni", 0) + 1);
                    PanelCash.instance.UpdateStats();
                    break;
                }
            case "coin_pack_4": {
                    PlayerPrefs.SetInt("tg", PlayerPrefs.GetInt("tg", 0) + 32000);
                    PlayerPrefs.SetInt("li", PlayerPrefs.GetInt("li", 0) + 5);
                    PlayerPrefs.SetInt("nu", PlayerPrefs.GetInt("nu", 0) + 5);
                    PlayerPrefs.SetInt("ni", PlayerPrefs.GetInt("ni", 0) + 5);
                    PanelCash.instance.UpdateStats();
                    break;
                }
            case "remove_ads": {
                    PlayerPrefs.SetInt("ra", 1);
                    break;
                }
        }
    }

    private void PurchaseFailed(string error) {
        Debug.Log("Purchase failed: " + error);
    }

    /// <summary>
    /// Consuming the product is what leads to the reward being granted.
    /// </summary>
    private void PurchaseSuccesful(GooglePurchase trans) {
        Debug.Log("Bought: " + trans.productId);
        GoogleIAB.consumeProduct(trans.productId);
    }
}
