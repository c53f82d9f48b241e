/*
 * Checks SoundManager's channels. Effects take a free effect channel and report false for unknown
 * names. Music can fade out, pauses and resumes along with Time.timeScale, and SetVolume changes a
 * channel's volume only while that channel's switch is on.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SoundTests
{
    [Fact]
    public void EffectsTakeFreeChannelsAndAreSkippedWhenAllAreBusy()
    {
        Game.Start();
        Game.Wait(0.5f);
        var before = Regex.Matches(Game.Log.ToString(), @"\[sound\] fire").Count;
        // All seven requests return true, but only five are logged, so five effect channels are
        // busy and the rest are skipped.
        for (int i = 0; i < 7; i++) Assert.True(SoundManager.Instance.PlayEffect("fire"));
        Assert.Equal(before + 5, Regex.Matches(Game.Log.ToString(), @"\[sound\] fire").Count);
        Assert.False(SoundManager.Instance.PlayEffect("no_such_sound"));

        // After 0.3 s a channel is free again, so one more fire is heard.
        Game.Wait(0.3f);
        Assert.True(SoundManager.Instance.PlayEffect("fire"));
        Assert.Equal(before + 6, Regex.Matches(Game.Log.ToString(), @"\[sound\] fire").Count);
    }

    [Fact]
    public void MusicPlaysStopsFadesPausesAndResumes()
    {
        Game.Start();
        var sound = SoundManager.Instance;
        sound.PlayBGM(false);
        Assert.True(sound.bgmChannel.isPlaying);
        Assert.Equal(1f, sound.bgmChannel.volume);

        // A one-second fade leaves the music at partial volume halfway through and stops it once
        // the fade ends.
        sound.StopBGM(true, 1f);
        Game.Wait(0.5f);
        Assert.True(sound.bgmChannel.isPlaying);
        Assert.InRange(sound.bgmChannel.volume, 0.01f, 0.99f);
        Game.Wait(0.6f);
        Assert.False(sound.bgmChannel.isPlaying);

        sound.PlayBGM();
        sound.PauseSound();
        Assert.Equal(0f, Time.timeScale);
        Assert.False(sound.bgmChannel.isPlaying);
        sound.ResumeSound();
        Assert.Equal(1f, Time.timeScale);
        Assert.True(sound.bgmChannel.isPlaying);

        sound.SetVolume(0.4f);
        Assert.Equal(0.4f, sound.bgmChannel.volume);
        Assert.All(sound.effectChannel, c => Assert.Equal(0.4f, c.volume));
        // With music off, SetVolume puts the music at 0 and leaves the effect channels at their
        // earlier 0.4.
        sound.isBGMOn = false;
        sound.SetVolume(0.8f);
        Assert.Equal(0f, sound.bgmChannel.volume);
        Assert.All(sound.effectChannel, c => Assert.Equal(0.4f, c.volume));
    }

    [Fact]
    public void AllThreeGunSoundsPlay()
    {
        // A very high gun level and thirty spaced taps are expected to play each of the three gun
        // sounds.
        Game.Start(("I_playerGunLevel", 2000));
        for (int i = 0; i < 30; i++)
        {
            Game.Tap("goTapFireEnemy");
            Game.Wait(0.2f);
        }
        foreach (var gun in new[] { "gun_0", "gun_1", "gun_2" }) Assert.True(Game.Logged("[sound] " + gun), gun);
    }
}
