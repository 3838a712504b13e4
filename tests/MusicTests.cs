/*
 * Checks that the music manager persists through a level load, that a duplicate removes itself,
 * and that volume follows the music toggles and the sound pref.
 */
using UnityEngine;
using Xunit;

public class MusicTests {
    [Fact]
    public void OneMusicManagerIsKeptAcrossScenesAndFollowsTheSoundPref() {
        Boot.Fresh();
        Boot.ToMainMenu();
        MusicManager music = MusicManager.instance;
        AudioSource source = music.GetComponent<AudioSource>();
        Assert.True(source.isPlaying);
        Assert.Equal(0.5f, source.volume);

        var second = new GameObject("music");
        second.AddComponent<AudioSource>();
        second.AddComponent<MusicManager>();
        // Unity's == reports a destroyed object as null, so this passes only if the duplicate's
        // GameObject was destroyed.
        Assert.True(second == null);

        Application.LoadLevel(2);
        Assert.Same(music, MusicManager.instance);
        GameManager.instance.MusicOff();
        Assert.Equal(0f, source.volume);
        GameManager.instance.MusicOn();
        Assert.Equal(0.5f, source.volume);
        PlayerPrefs.SetInt("sound", 0);
        GameManager.instance.MusicOn();
        Assert.Equal(0f, source.volume);
    }
}
