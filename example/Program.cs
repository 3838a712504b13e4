using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game on the Unity stand-in: the loader downloads the ad config through the http_proxy
/// setting, which points at the ad-config server stand-in started here; then a drive in the game
/// scene, and the ads asked for at the end.
/// </summary>
public static class Program {
    public static void Main() {
        string proxy = Environment.GetEnvironmentVariable("http_proxy");
        if (string.IsNullOrEmpty(proxy)) Console.WriteLine("http_proxy is not set: the download fails and the backup ads are used.");
        else AdConfigServer.Start(new Uri(proxy).Port, Path.Combine(AppContext.BaseDirectory, "stubs", "adconfig.json"));
        AdStandIn.ready.UnionWith(new[] { "admob", "heyzap", "vungle" });

        Scenes.Register();
        Application.LoadLevel(0);
        if (!Scenes.RunUntil(() => Application.loadedLevelName == "main menu")) throw new TimeoutException("the loader never finished");
        Console.WriteLine("== " + Application.loadedLevelName + ", banner shown: " + AdStandIn.banner);

        Application.LoadLevel(2);
        Console.WriteLine("== " + Application.loadedLevelName + ", banner shown: " + AdStandIn.banner);
        Input.acceleration = new Vector3(0, 0, -0.8f);
        GameManager game = GameManager.instance;
        var traffic = new HashSet<GameObject>();
        for (int frame = 1; frame <= 8 * 60; frame++) {
            Engine.Frame();
            traffic.UnionWith(MobBehaviour.activeMobs);
            if (frame % 60 != 0) continue;
            Console.WriteLine("t={0}s z={1:0.0} lane={2} speed x{3:0.00} score={4} coins={5} health={6:0.00} traffic={7} ({8} gone)",
                frame / 60, game.playerTransform.position.z, game.playerCarBehaviour.track, game.speedMultiplier, game.score,
                game.coins, game.health, MobBehaviour.activeMobs.Count, traffic.Count - MobBehaviour.activeMobs.Count);
        }

        AdStandIn.shown.Clear();
        AdsController.instance.ShowAd(AdsController.game_over);
        bool video = AdsController.instance.ShowVideo();
        Console.WriteLine("== game over: shown " + string.Join(", ", AdStandIn.shown) + "; rewarded video: " + video);
    }
}
