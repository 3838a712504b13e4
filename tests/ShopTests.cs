/*
 * Runs purchases, failed consumes and restores from a fresh boot, then checks the stored stat
 * prefs, the cash panel texts and the remove-ads flag.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests {
    static string[] Stats() {
        // Reads the four stat prefs in the order the cash panel texts are compared, defaulting
        // missing keys to 0.
        return new[] { "tg", "li", "nu", "ni" }.Select(key => PlayerPrefs.GetInt(key, 0).ToString()).ToArray();
    }

    static string[] Texts() {
        return PanelCash.instance.texts.Select(t => t.text).ToArray();
    }

    [Fact]
    public void ABoughtCoinPackIsConsumedAndItsRewardShownOnTheMainMenu() {
        Boot.Fresh();
        Boot.ToMainMenu();
        GoogleIAB.purchaseProduct("coin_pack_3");
        Assert.Equal(new[] { "25000", "1", "2", "1" }, Stats());
        // The panel must show the same values in the same order as the prefs.
        Assert.Equal(Stats(), Texts());
    }

    [Fact]
    public void NothingIsGrantedUnpaidNorByAFailedConsume() {
        Boot.Fresh();
        Boot.ToMainMenu();
        Engine.Frame();
        Assert.Equal(new[] { "0", "0", "0", "0" }, Texts());
        // Consuming an unbought pack and then restoring must grant nothing.
        GoogleIAB.consumeProduct("coin_pack_4");
        ShopController.instance_.RestorePurchases();
        Assert.Equal(new[] { "0", "0", "0", "0" }, Stats());
    }

    [Fact]
    public void RemoveAdsTurnsTheAdsOff() {
        Boot.Fresh();
        Boot.ToMainMenu();
        Assert.False(AdsController.RemoveAds());
        GoogleIAB.purchaseProduct("remove_ads");
        Assert.Equal(1, PlayerPrefs.GetInt("ra", 0));
        Assert.True(AdsController.RemoveAds());
    }

    [Fact]
    public void AnOwnedPurchaseIsGrantedOnceAtStartAndNotAgainOnRestore() {
        Boot.Fresh();
        GoogleIAB.purchaseProduct("coin_pack_1");
        Boot.ToMainMenu();
        Assert.Equal(12000, PlayerPrefs.GetInt("tg", 0));
        // Restore must not grant the pack bought before boot a second time.
        ShopController.instance_.RestorePurchases();
        Assert.Equal(12000, PlayerPrefs.GetInt("tg", 0));
    }
}
