using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

/// <summary>
/// The host's part that Unity's scene files would play: the three scenes of the build, made of the
/// game's scripts.
/// </summary>
public static class Scenes {
    public static void Register() {
        Engine.AddScene(0, "loader", Loader);
        Engine.AddScene(1, "main menu", MainMenu);
        Engine.AddScene(2, "game", Game);
    }

    /// <summary>Runs frames until done, for at most the given real seconds (the download takes real time).</summary>
    public static bool RunUntil(Func<bool> done, double seconds = 20) {
        for (Stopwatch clock = Stopwatch.StartNew(); !done() && clock.Elapsed.TotalSeconds < seconds; Thread.Sleep(1)) Engine.Frame();
        return done();
    }

    static void Loader() {
        var ads = new GameObject("ads");
        ads.AddComponent<AdsController>();
        ads.AddComponent<AdMobController>();
        ads.AddComponent<ChartboostController>();
        ads.AddComponent<HeyZapController>();
        ads.AddComponent<PlayHavenController>();
        ads.AddComponent<TapJoyController>();
        ads.AddComponent<UnityAdsController>();
        ads.AddComponent<VungleController>();
        ads.AddComponent<AdColonyController>();
        ads.AddComponent<FlurryController>();
        new GameObject("shop").AddComponent<ShopController>();
        var music = new GameObject("music");
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicManager>();
        new GameObject("game center").AddComponent<GameCenterController>();
    }

    static void MainMenu() {
        var panel = new GameObject("panel cash");
        var texts = new TextMesh[4];
        for (int i = 0; i < texts.Length; i++) texts[i] = Child(panel, "text " + i).AddComponent<TextMesh>();
        panel.AddComponent<PanelCash>().texts = texts;
    }

    static void Game() {
        GameObject car = Box("player", new Vector3(0.95f, 0, 0), new Vector3(1.8f, 1.4f, 4));
        car.tag = "Player";
        var camera = new GameObject("camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.parent = car.transform;
        camera.transform.localPosition = new Vector3(0, 2.5f, -6);
        new GameObject("game manager").AddComponent<GameManager>().playerCarBehaviour = car.AddComponent<CarBehaviour>();

        var mobs = new GameObject("mob manager").AddComponent<MobManager>();
        mobs.mobs = new[] { Mob("sedan", 4, 0.6f), Mob("truck", 7, 0.4f) };
        mobs.explosion = Engine.Asset(new GameObject("explosion"));
        mobs.explosion.AddComponent<ParticleSystem>();
        mobs.ratios = new[] { 1f, 0.8f, 0.6f, 0.5f };

        var input = new GameObject("input").AddComponent<PlayerInput>();
        input.arrows = new[] { new GameObject("left arrow"), new GameObject("right arrow") };
        Array.ForEach(input.arrows, a => a.SetActive(false));
        input.wheel = new GameObject("wheel");
        input.wheel.AddComponent<TouchSteering>();

        new GameObject("sound").AddComponent<AudioSource>().gameObject.AddComponent<SoundManager>();
        new GameObject("bonus").AddComponent<BonusManager>();

        foreach (float z in new[] { 12f, 20f, 28f }) {
            GameObject coin = Box("coin", new Vector3(0.95f, 0.5f, z), Vector3.one);
            Child(coin, "monetka").AddComponent<MeshRenderer>();
            Child(coin, "particle").AddComponent<ParticleSystem>();
            coin.AddComponent<CoinBehaviour>();
        }

        Box("road barrier", new Vector3(1.5f, 0, 60), Vector3.one).AddComponent<RoadBarrierBehaviour>();

        GameObject rocket = Box("rocket", new Vector3(0.95f, 0.5f, 40), new Vector3(0.4f, 0.4f, 1.5f));
        rocket.AddComponent<MeshRenderer>();
        Child(rocket, "boom").AddComponent<ParticleSystem>();
        rocket.AddComponent<RocketBehaviour>().hostile = true;
    }

    static MobManager.Mob Mob(string name, float length, float weight) {
        GameObject prefab = Engine.Asset(Box(name, Vector3.zero, new Vector3(1.8f, 1.4f, length)));
        prefab.AddComponent<MeshRenderer>();
        prefab.AddComponent<AudioSource>();
        return new MobManager.Mob { mobPrefab = prefab, length = length, probabilityWeight = weight };
    }

    /// <summary>An object with a rigidbody and a box collider of the given size.</summary>
    static GameObject Box(string name, Vector3 position, Vector3 size) {
        var box = new GameObject(name);
        box.transform.position = position;
        box.AddComponent<Rigidbody>();
        box.AddComponent<Collider>().size = size;
        return box;
    }

    static GameObject Child(GameObject parent, string name) {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }
}
