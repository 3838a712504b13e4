using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game afresh as the example does. The loader's download goes through http_proxy to the
/// ad-config stand-in serving the given file, or fails when there is none.
/// </summary>
static class Boot {
    public static readonly string servedConfig = Path.Combine(AppContext.BaseDirectory, "stubs", "adconfig.json");

    public static void Fresh(string config = null, params string[] ready) {
        Engine.Reset();
        AdStandIn.Reset();
        AdStandIn.ready.UnionWith(ready);
        // A new launch of the app: the static flag starts unset again.
        typeof(ShopController).GetField("objectCreated", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Scenes.Register();
        int port = config == null ? FreePort() : AdConfigServer.Start(0, config);
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
    }

    public static void ToMainMenu() {
        Application.LoadLevel(0);
        Assert.True(Scenes.RunUntil(() => Application.loadedLevelName == "main menu"));
    }

    public static GameManager ToGame(int steering = 0) {
        Fresh();
        ToMainMenu();
        PlayerPrefs.SetInt("steering", steering);
        Application.LoadLevel(2);
        Engine.Frame();
        return GameManager.instance;
    }

    /// <summary>Writes an ad config of the test's own.</summary>
    public static string Config(string json) {
        string file = Path.Combine(AppContext.BaseDirectory, "test-adconfig.json");
        File.WriteAllText(file, json);
        return file;
    }

    static int FreePort() {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}
