/*
 * Checks the start menu. Start ignores taps until the intro ends, the sound and music buttons
 * toggle their settings and swap with their counterparts, and the settings panel slides open and
 * shut while the rate and social buttons act.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void StartTakesTapsOnlyAfterTheIntroAndOpensTheMap()
    {
        Start();
        Game.Wait(4);
        // A tap at 4 s is ignored, while the one at about 4.8 s opens the map.
        Tap("btn-start");
        Game.Wait(0.4f);
        Assert.Equal("Menu", Engine.SceneName);
        Game.Wait(0.4f);
        Tap("btn-start");
        Game.Wait(0.4f);
        Assert.Equal("SelectMap", Engine.SceneName);
    }

    [Fact]
    public void SoundOffSilencesTheEffectsAndMusicOffMutesTheMusic()
    {
        Start();
        Game.Wait(2.1f);
        AudioSource effects = AudioController.Instance.SoundEffect;
        Tap("btn-sound-on");
        Assert.Equal(0, GameManager.key_sound);
        Assert.Null(GameObject.Find("btn-sound-on"));
        Game.Wait(1.5f);
        Assert.Equal("ButtonAllGame", effects.lastPlayed.name);
        // Muting the music is checked right after each tap, with no wait.
        Tap("btn-music-on");
        Assert.True(AudioController.Instance.MusicBackground.mute);
        Tap("btn-music-off");
        Tap("btn-sound-off");
        Assert.False(AudioController.Instance.MusicBackground.mute);
        Assert.Equal(1, GameManager.key_sound);
    }

    [Fact]
    public void SettingsSlideOpenAndShutAndRateAndFacebookReachOut()
    {
        Start();
        Game.Wait(2.1f);
        Tap("btn-setting");
        Game.Wait(0.3f);
        // 0.3 s after opening, btn-rank has slid down to -2.7; closing brings it back to 0.
        Assert.Equal(-2.7f, GameObject.Find("btn-rank").transform.localPosition.y, 3);
        Tap("btn-setting");
        Game.Wait(0.3f);
        Assert.Equal(0, GameObject.Find("btn-rank").transform.localPosition.y, 3);
        Tap("btn-rate");
        Assert.Equal(1, GameManager.rate);
        Assert.True(Logged("Rate:"));
        // The social button must log both an app link and a web link.
        Tap("btn-facebook");
        Assert.True(Logged("OpenURL fb://page/"));
        Assert.True(Logged("OpenURL https://www.facebook.com/"));
    }
}
