/*
 * Gameplay tests that drive a live game. Most tests start with Boot.ToGame, which boots afresh,
 * reaches the main menu, stores the chosen steering pref, loads level 2 and runs one frame. Each
 * test then sets Input values, moves objects by hand and advances the engine frame by frame or by
 * seconds. It checks traffic, coins, barriers, rockets, steering and damage through positions,
 * score, health, speed multiplier and whether objects have been destroyed. A destroyed object
 * compares equal to null, which is how removals are checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests {
    /// <summary>
    /// This forward tilt keeps the car driving in most tests. With the default car, the steering
    /// test below expects a speed multiplier of about 1.1 at this tilt.
    /// </summary>
    static readonly Vector3 forwardTilt = new Vector3(0, 0, -0.8f);

    static T Find<T>() where T : Component {
        return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
    }

    /// <summary>
    /// Waits at most 600 frames, then asserts the condition, so a game that never gets there fails
    /// instead of hanging.
    /// </summary>
    static void RunUntil(Func<bool> done) {
        for (int i = 0; i < 600 && !done(); i++) Engine.Frame();
        Assert.True(done());
    }

    [Fact]
    public void TrafficIsSpawnedAheadInDistinctLanesAndRemovedBehind() {
        GameManager game = Boot.ToGame();
        Input.acceleration = forwardTilt;
        var seen = new List<GameObject>();
        var waves = new List<List<int>>();
        // Over 240 frames, each mob that is new in activeMobs is checked as it appears. It must
        // spawn 60 to 71 units ahead of the car and carry an "exp" child. Mobs left of x 0 must
        // have negative speed. Each mob is also mapped to the nearest of the four lane centres
        // given by TrackToX.
        for (int i = 0; i < 240; i++) {
            Engine.Frame();
            var wave = new List<int>();
            foreach (GameObject mob in MobBehaviour.activeMobs.Except(seen).ToList()) {
                seen.Add(mob);
                Vector3 p = mob.transform.position;
                Assert.InRange(p.z - game.playerTransform.position.z, 60f, 71f);
                Assert.NotNull(mob.transform.FindChild("exp"));
                Assert.Equal(p.x < 0, mob.GetComponent<MobBehaviour>().speed < 0);
                wave.Add(Enumerable.Range(0, 4).OrderBy(lane => Math.Abs(p.x - MobManager.instance.TrackToX(lane))).First());
            }
            waves.Add(wave);
        }
        // Mobs that appear in the same frame must all be in different lanes.
        Assert.All(waves, wave => Assert.Equal(wave.Count, wave.Distinct().Count()));
        // Distinct names are sorted so that the comparison does not depend on spawn order.
        Assert.Equal(new[] { "sedan", "truck" }, seen.Select(m => m.name).Distinct().OrderBy(n => n));

        MobBehaviour first = seen[0].GetComponent<MobBehaviour>();
        float z = game.playerTransform.position.z + 100;
        // BeThereInTime places the mob where its speed will carry it to z in 2 seconds. For
        // example, with speed 10 and z 150 the mob starts at 130, and after Engine.Run(2) it is at
        // 150, checked to whole units.
        first.BeThereInTime(z, 2);
        Assert.Equal(z - first.speed * 2, first.transform.position.z, 3);
        Engine.Run(2);
        Assert.Equal(z, first.transform.position.z, 0);

        // Eight seconds later, at least one seen mob has been destroyed. No mob still active is
        // more than 15.5 units behind the car.
        Engine.Run(8);
        Assert.Contains(seen, m => m == null);
        Assert.All(MobBehaviour.activeMobs, m => Assert.True(m.transform.position.z > game.playerTransform.position.z - 15.5f));
    }

    [Fact]
    public void ANukeBlowsUpTheMobsAheadAfterTheirDelay() {
        GameManager game = Boot.ToGame();
        Input.acceleration = forwardTilt;
        Engine.Run(3);
        // Waits until some mob has been passed, so the split below can put mobs both ahead of the
        // car and behind it.
        RunUntil(() => MobBehaviour.activeMobs.Any(m => m.transform.position.z < game.playerTransform.position.z));
        float carZ = game.playerTransform.position.z;
        List<GameObject> ahead = MobBehaviour.activeMobs.Where(m => m.transform.position.z > carZ).ToList();
        List<GameObject> behind = MobBehaviour.activeMobs.Except(ahead).ToList();
        Assert.NotEmpty(ahead);

        // After 2 seconds, each mob that was ahead is exploding and playing its sound, with its
        // behaviour, renderer and collider switched off. Mobs behind are gone or not exploding.
        // Five seconds later, every mob that was ahead has been destroyed.
        MobBehaviour.NukeMobs();
        Engine.Run(2);
        Assert.All(ahead, m => {
            Assert.True(m.transform.FindChild("exp").particleSystem.isPlaying);
            Assert.True(m.GetComponent<AudioSource>().isPlaying);
            Assert.False(m.GetComponent<MobBehaviour>().enabled);
            Assert.False(m.GetComponent<MeshRenderer>().enabled);
            Assert.False(m.GetComponent<Collider>().enabled);
        });
        Assert.All(behind, m => Assert.True(m == null || !m.transform.FindChild("exp").particleSystem.isPlaying));
        Engine.Run(5);
        Assert.All(ahead, m => Assert.True(m == null));
    }

    [Fact]
    public void ACoinScoresFliesToTheCameraChargesTheBonusAndGoes() {
        GameManager game = Boot.ToGame();
        Input.acceleration = forwardTilt;
        CoinBehaviour[] coins = UnityEngine.Object.FindObjectsOfType(typeof(CoinBehaviour)).Cast<CoinBehaviour>()
            .OrderBy(c => c.transform.position.z).ToArray();
        // The third-nearest coin is moved to x 2.75, z 10. It is still expected to be destroyed by
        // the end of the test.
        coins[2].transform.position = new Vector3(2.75f, 0.5f, 10);
        Engine.Frame();
        Assert.InRange(coins[0].transform.position.y, 0.4f, 0.6f);

        RunUntil(() => game.score > 0);
        // The first pickup scores 9. The coin is then parented to the main camera with its
        // collider off, and the SoundManager's audio plays.
        Assert.Equal(9, game.score);
        Assert.Same(Camera.main.transform, coins[0].transform.parent);
        Assert.False(coins[0].collider.enabled);
        Assert.True(Find<SoundManager>().GetComponent<AudioSource>().isPlaying);

        Engine.Run(1.5f);
        Assert.True(coins[0].transform.FindChild("particle").particleSystem.isPlaying);
        Assert.False(coins[0].transform.FindChild("monetka").gameObject.activeInHierarchy);
        Assert.True(game.coins >= 1);
        // The bonus charge is 0.04 per coin collected, so 2 coins give 0.08, checked to four
        // decimals.
        Assert.Equal(0.04f * game.coins, BonusManager.instance.bonusPowerCharge, 4);
        Engine.Run(2);
        Assert.True(coins[0] == null);
        Assert.True(coins[2] == null);
    }

    [Fact]
    public void ACoinInAnOncomingLaneScoresDouble() {
        GameManager game = Boot.ToGame();
        // The car is moved to the lane at x -2.75, and a coin is placed 2 units ahead in that
        // lane. The score of 18 is twice the 9 of an ordinary pickup.
        game.playerCarBehaviour.ChangeTrack(-2, false);
        game.playerTransform.position = new Vector3(-2.75f, 0, 0);
        Find<CoinBehaviour>().transform.position = new Vector3(-2.75f, 0.5f, 2);
        RunUntil(() => game.score > 0);
        Assert.Equal(18, game.score);
    }

    [Fact]
    public void ARoadBarrierPushesTheCarTwoLanesAwayBangsAndDamagesIt() {
        GameManager game = Boot.ToGame();
        Input.acceleration = forwardTilt;
        Engine.Run(1);
        Transform barrier = Find<RoadBarrierBehaviour>().transform;
        float multiplier = game.speedMultiplier;

        // A hit at +0.55 cuts the speed multiplier below 60% of its value before the hit, leaves
        // the car in track 0 and costs 0.1 health. A hit at -0.55 moves the car to track 2, and a
        // centred hit at 0.1 leaves it there. Together these two hits cost another 0.2, leaving
        // 0.7.
        Assert.True(Hit(game, barrier, 0.55f) < multiplier * 0.6f);
        Assert.Equal(0, game.playerCarBehaviour.track);
        Assert.Equal(0.9f, game.health, 4);

        Engine.Run(1);
        Hit(game, barrier, -0.55f);
        Assert.Equal(2, game.playerCarBehaviour.track);
        Hit(game, barrier, 0.1f);
        Assert.Equal(2, game.playerCarBehaviour.track);
        Assert.Equal(0.7f, game.health, 4);
    }

    /// <summary>Puts the barrier in front of the car at the given side until it hits; gives the speed multiplier after.</summary>
    static float Hit(GameManager game, Transform barrier, float x) {
        // The multiplier is read straight after the hit. The barrier is then moved far off to x
        // -50 so it cannot hit again during the 0.1 seconds that follow.
        float health = game.health;
        barrier.position = game.playerTransform.position + new Vector3(x, 0, 2);
        RunUntil(() => game.health < health);
        float multiplier = game.speedMultiplier;
        barrier.position = new Vector3(-50, 0, 0);
        Engine.Run(0.1f);
        return multiplier;
    }

    [Fact]
    public void RocketsBlowUpOnWhatTheyHitAndDestroyThemselves() {
        GameManager game = Boot.ToGame();
        RocketBehaviour hostile = Find<RocketBehaviour>();
        GameObject coin = Find<CoinBehaviour>().gameObject;
        // The friendly copy sits on a coin, turned 180 degrees and marked not hostile. The stray
        // copy is at x 20. Within 0.1 seconds, the friendly rocket destroys the coin and plays its
        // "boom" effect.
        var friendly = (GameObject)UnityEngine.Object.Instantiate(hostile.gameObject, coin.transform.position, Quaternion.Euler(0, 180, 0));
        friendly.GetComponent<RocketBehaviour>().hostile = false;
        var stray = (GameObject)UnityEngine.Object.Instantiate(hostile.gameObject, new Vector3(20, 0, 0), Quaternion.identity);
        Engine.Run(0.1f);
        Assert.True(coin == null);
        Assert.True(friendly.transform.FindChild("boom").particleSystem.isPlaying);

        Input.acceleration = forwardTilt;
        // The hostile rocket reaches the car and costs 0.25 health. It stays in the scene with its
        // collider and renderer off. The stray is gone 2.5 seconds later, while the hostile rocket
        // is still there. After 2 more seconds, both the hostile and the friendly rockets have
        // been destroyed.
        RunUntil(() => game.health < 1);
        Assert.Equal(0.75f, game.health, 4);
        Assert.True(hostile.transform.FindChild("boom").particleSystem.isPlaying);
        Assert.False(hostile.collider.enabled);
        Assert.False(hostile.GetComponent<MeshRenderer>().enabled);
        Engine.Run(2.5f);
        Assert.True(stray == null);
        Assert.False(hostile == null);
        Engine.Run(2);
        Assert.True(hostile == null);
        Assert.True(friendly == null);
    }

    [Fact]
    public void TiltArrowsAndTheWheelSteerAndForwardTiltSetsTheSpeed() {
        GameManager game = Boot.ToGame(0);
        // Steering 0 is tilt steering. Tilting to x -0.5 for a second reaches track 0, and tilting
        // to +0.5 reaches track 3. At z -0.8 tilt the speed multiplier is 1.1, and with no tilt it
        // falls to 0.675 after 4 seconds.
        Input.acceleration = new Vector3(-0.5f, 0, -0.8f);
        Engine.Run(1);
        Assert.Equal(0, game.playerCarBehaviour.track);
        Input.acceleration = new Vector3(0.5f, 0, -0.8f);
        Engine.Run(1);
        Assert.Equal(3, game.playerCarBehaviour.track);
        Assert.Equal(1.1f, game.speedMultiplier, 2);
        Input.acceleration = Vector3.zero;
        Engine.Run(4);
        Assert.Equal(0.675f, game.speedMultiplier, 2);

        // With car pref 2 and "c_us2" set to 2, full forward tilt of -1 gives a multiplier of 1.25
        // after the level reloads.
        PlayerPrefs.SetInt("car", 2);
        PlayerPrefs.SetInt("c_us2", 2);
        Application.LoadLevel(2);
        Input.acceleration = new Vector3(0, 0, -1);
        Engine.Run(4);
        Assert.Equal(1.25f, GameManager.instance.speedMultiplier, 2);

        // Steering 1 shows the arrow buttons. Holding direction 1 for half a second reaches track
        // 3.
        game = Boot.ToGame(1);
        Assert.True(PlayerInput.instance.arrows[0].activeInHierarchy);
        PlayerInput.instance.buttonDirection = 1;
        Engine.Run(0.5f);
        Assert.Equal(3, game.playerCarBehaviour.track);

        // Steering 2 is the wheel. Pressing at x 500 and dragging to x 300 gives a steer value of
        // 1 and takes the car to track 0. Releasing the button sets the steer value back to 0.
        game = Boot.ToGame(2);
        Input.mouseButtons[0] = true;
        Input.mousePosition = new Vector3(500, 0, 0);
        Engine.Frame();
        Input.mousePosition = new Vector3(300, 0, 0);
        Engine.Run(1);
        Assert.Equal(1f, TouchSteering.instance.steerValue);
        Assert.Equal(0, game.playerCarBehaviour.track);
        Input.mouseButtons[0] = false;
        Engine.Frame();
        Assert.Equal(0f, TouchSteering.instance.steerValue);
    }

    [Fact]
    public void NextExcludingNeverGivesATakenLane() {
        // With 0, 2 and 3 excluded from 0 to 3, only 1 is left. The method also accepts a queue as
        // the excluded set.
        var random = new System.Random(1);
        for (int i = 0; i < 100; i++) {
            Assert.Equal(1, GnatMisc.NextExcluding(random, 4, new[] { 0, 2, 3 }));
            Assert.NotEqual(2, GnatMisc.NextExcluding(random, 4, new Queue<int>(new[] { 2 })));
        }
    }

    [Fact]
    public void DelayedGenerationSkipsLaneSlots() {
        GameManager game = Boot.ToGame();
        Input.acceleration = forwardTilt;
        // A delay of 1000 holds off all traffic for 3 seconds. A delay of 0 lets mobs appear
        // within a second.
        MobManager.instance.DelayGeneration(1000);
        Engine.Run(3);
        Assert.Empty(MobBehaviour.activeMobs);
        MobManager.instance.DelayGeneration(0);
        Engine.Run(1);
        Assert.NotEmpty(MobBehaviour.activeMobs);
    }

    [Fact]
    public void TheLaneStaysOnTheRoad() {
        CarBehaviour car = Boot.ToGame().playerCarBehaviour;
        // ChangeTrack clamps the track to 0 through 3. Three moves right end at 3, and five moves
        // left end at 0.
        for (int i = 0; i < 3; i++) car.ChangeTrack(1, false);
        Assert.Equal(3, car.track);
        for (int i = 0; i < 5; i++) car.ChangeTrack(-1, false);
        Assert.Equal(0, car.track);
    }

    [Fact]
    public void DamageEndsTheRunWhenNoHealthIsLeft() {
        GameManager game = Boot.ToGame();
        // Four hits of 0.25 use up a full health of 1. After three, the game is still running. The
        // fourth sets health to 0 and pauses the game, and for the next second neither the car's
        // position nor gameTime advances.
        for (int i = 0; i < 3; i++) game.DamagePlayer(0.25f, true);
        Assert.False(game.pause);
        game.DamagePlayer(0.25f, true);
        Assert.True(game.pause);
        Assert.Equal(0f, game.health);
        float z = game.playerTransform.position.z, time = game.gameTime;
        Engine.Run(1);
        Assert.Equal(z, game.playerTransform.position.z);
        Assert.Equal(time, game.gameTime);
    }
}
