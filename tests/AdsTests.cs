using UnityEngine;
using Xunit;

public class AdsTests {
    [Fact]
    public void TheDownloadDecodesEveryServedPlacementThenLoadsTheMainMenu() {
        Boot.Fresh(Boot.servedConfig, "adcolony");
        Boot.ToMainMenu();
        Assert.Equal(2, AdsController.main_menu.frequency);
        Assert.Equal(3, AdsController.pause_menu.frequency);
        Assert.Equal("heyzap", AdsController.game_over.getNextAd("chartboost"));
        Assert.Equal("playhaven", AdsController.game_over.getNextAd("heyzap"));
        Assert.Equal("admob", AdsController.game_over.getNextAd("playhaven"));
        Application.LoadLevel(2);
        Assert.True(AdsController.instance.ShowVideo());
        Assert.Equal(new[] { "adcolony video" }, AdStandIn.shown);
    }

    [Fact]
    public void AFailedDownloadUsesTheBackupPlacementsAndStillLoadsTheMainMenu() {
        Boot.Fresh(null, "chartboost");
        Boot.ToMainMenu();
        foreach (AdPlacement placement in new[] { AdsController.main_menu, AdsController.pause_menu, AdsController.become_active })
            Assert.Equal("admob", placement.GetAd());
        Application.LoadLevel(2);
        Assert.True(AdsController.instance.ShowVideo());
        Assert.Equal(new[] { "chartboost video" }, AdStandIn.shown);
    }
}
