/*
 * Tests for ad setup and display. Most tests start the game with Boot.Fresh, which gives the
 * loader an ad config file to download (or a download that fails) and a list of networks that
 * AdStandIn reports as ready. They then load the main menu or the game level and check which shows
 * and banners AdStandIn records. The last three tests build AdPlacement objects by hand and check
 * their rotation, frequency and fallback rules without booting the game.
 */
using UnityEngine;
using Xunit;

public class AdsTests {
    [Fact]
    public void TheDownloadDecodesEveryServedPlacementThenLoadsTheMainMenu() {
        // Only adcolony is ready. The frequencies and the game_over order asserted below come from
        // the served config file.
        Boot.Fresh(Boot.servedConfig, "adcolony");
        Boot.ToMainMenu();
        Assert.Equal(2, AdsController.main_menu.frequency);
        Assert.Equal(3, AdsController.pause_menu.frequency);
        Assert.Equal("heyzap", AdsController.game_over.getNextAd("chartboost"));
        Assert.Equal("playhaven", AdsController.game_over.getNextAd("heyzap"));
        Assert.Equal("admob", AdsController.game_over.getNextAd("playhaven"));
        // Level 2 is the game scene. The video succeeds because adcolony, the only ready network,
        // plays it.
        Application.LoadLevel(2);
        Assert.True(AdsController.instance.ShowVideo());
        Assert.Equal(new[] { "adcolony video" }, AdStandIn.shown);
    }

    [Fact]
    public void AFailedDownloadUsesTheBackupPlacementsAndStillLoadsTheMainMenu() {
        // A null config makes Boot point http_proxy at a port with no listener, so the download
        // fails. Every placement, interstitial and banner alike, then gives admob.
        Boot.Fresh(null, "chartboost");
        Boot.ToMainMenu();
        foreach (AdPlacement placement in new[] { AdsController.main_menu, AdsController.pause_menu, AdsController.become_active,
            AdsController.game_over, AdsController.main_menu_banner, AdsController.pause_menu_banner,
            AdsController.become_active_banner, AdsController.game_over_banner })
            Assert.Equal("admob", placement.GetAd());
        Application.LoadLevel(2);
        Assert.True(AdsController.instance.ShowVideo());
        Assert.Equal(new[] { "chartboost video" }, AdStandIn.shown);
    }

    [Fact]
    public void AnInterstitialHandsOverToTheNextNetworkWhenOneHasNoFill() {
        Boot.Fresh(Boot.servedConfig, "admob");
        Boot.ToMainMenu();
        // Clearing the record here means only the shows from this loop are counted.
        AdStandIn.shown.Clear();
        // The first network is picked at random, and each one before admob has no fill.
        for (int i = 0; i < 8; i++) AdsController.instance.ShowAd(AdsController.game_over);
        Assert.Equal(8, AdStandIn.shown.Count);
        Assert.All(AdStandIn.shown, shown => Assert.Equal("admob interstitial", shown));

        // Once the "ra" pref is set, ShowAd records nothing more, so the count stays at 8.
        PlayerPrefs.SetInt("ra", 1);
        AdsController.instance.ShowAd(AdsController.game_over);
        Assert.Equal(8, AdStandIn.shown.Count);
    }

    [Fact]
    public void ARewardedVideoComesFromTheNextNetworkWithTheMusicOffWhileItPlays() {
        // Both networks have the same priority and one showtime, but only chartboost is ready, so
        // the video must come from it.
        Boot.Fresh(Boot.Config(@"{""video"": {""tapjoy"": {""showtimes"": 1, ""priority"": 0},
            ""chartboost"": {""showtimes"": 1, ""priority"": 0}}}"), "chartboost");
        Boot.ToMainMenu();
        Application.LoadLevel(2);
        AudioSource music = MusicManager.instance.GetComponent<AudioSource>();
        float volumeWhilePlaying = -1;
        // The handler reads the music volume while the completion event fires. That is how the
        // test sees 0 during playback and 0.5 once it is over.
        Prime31.Chartboost.didCompleteRewardedVideoEvent += reward => volumeWhilePlaying = music.volume;

        Assert.True(AdsController.instance.ShowVideo());
        Assert.Equal(new[] { "chartboost video" }, AdStandIn.shown);
        Assert.Equal(0f, volumeWhilePlaying);
        Assert.Equal(0.5f, music.volume);

        // With no network ready, ShowVideo has nothing to play and returns false.
        AdStandIn.ready.Clear();
        Assert.False(AdsController.instance.ShowVideo());
    }

    [Fact]
    public void TheBannerShowsOnTheMainMenuOnlyAndNotAtAllWithAdsRemoved() {
        Boot.Fresh(Boot.servedConfig, "admob");
        Boot.ToMainMenu();
        Assert.True(AdStandIn.banner);
        Application.LoadLevel(2);
        Assert.False(AdStandIn.banner);

        // The pref is set after the fresh start but before the menu loads, so the banner never
        // appears and nothing is shown.
        Boot.Fresh(Boot.servedConfig, "admob");
        PlayerPrefs.SetInt("ra", 1);
        Boot.ToMainMenu();
        Assert.False(AdStandIn.banner);
        Assert.Empty(AdStandIn.shown);
    }

    [Fact]
    public void APlacementRotatesByShowtimesAndCountsItsFrequency() {
        var placement = new AdPlacement();
        // Heyzap has two showtimes and admob one. The rotation runs heyzap, heyzap, admob and then
        // starts over with heyzap.
        placement.SetAd("heyzap", 2, 0);
        placement.SetAd("admob", 1, 0);
        placement.SortAds();
        Assert.Equal(new[] { "heyzap", "heyzap", "admob", "heyzap" },
            new[] { placement.GetAd(), placement.GetAd(), placement.GetAd(), placement.GetAd() });

        // With frequency 3, every third call returns true: false, false, true, false, false, true.
        placement.frequency = 3;
        Assert.Equal(new[] { false, false, true, false, false, true },
            new[] { placement.IsFrequencyToShow(), placement.IsFrequencyToShow(), placement.IsFrequencyToShow(),
                placement.IsFrequencyToShow(), placement.IsFrequencyToShow(), placement.IsFrequencyToShow() });
    }

    [Fact]
    public void NextAdMovesDownTheListThenFallsBack() {
        var placement = new AdPlacement();
        placement.SetAd("chartboost", 1, 0);
        placement.SetAd("heyzap", 1, 0);
        Assert.Equal("heyzap", placement.getNextAd("chartboost"));
        Assert.Equal("admob", placement.getNextAd("heyzap"));
        // An unknown network gives the first entry. Once the placement is named "video", the list
        // wraps, so heyzap leads back to chartboost instead of admob.
        Assert.Equal("chartboost", placement.getNextAd("vungle"));
        placement.name = "video";
        Assert.Equal("chartboost", placement.getNextAd("heyzap"));
    }

    [Fact]
    public void EqualPrioritiesKeepBothNetworksAndAnEmptyPlacementGivesNothing() {
        var placement = new AdPlacement();
        placement.SetAd("chartboost", 1, 0);
        placement.SetAd("admob", 1, 0);
        placement.SortAds();
        Assert.Equal(new[] { "chartboost", "admob" }, new[] { placement.GetAd(), placement.GetAd() });

        Assert.Equal(string.Empty, new AdPlacement().GetAd());
    }
}
