/*
 * Tests that SoundManager pushes its stored switch and volume settings to the AudioController and
 * the FairyGUI stage. They also check how play, pause, resume and stop calls, and a rewarded ad,
 * change what is playing. Each test starts through Start, which resets the test game and takes the
 * SoundManager singleton.
 */
using ClockStone;
using FairyGUI;
using Xunit;

// Sound settings through SoundManager on the audio controller it loads.
public class SoundTests
{
    static SoundManager Start()
    {
        TestGame.Reset();
        return SingletonData<SoundManager>.Instance;
    }

    [Fact]
    public void StoredSettingsApplyAndMuteNewSounds()
    {
        var sm = Start();
        SoundManager.setMusicSwitchSetting(false);
        SoundManager.setSFXSwitchSetting(false);
        SoundManager.setMusicVolumeSetting(0.3f);
        SoundManager.setSFXVolumeSetting(0.6f);
        // The setters only store values; the asserts below run after configAll applies all four.
        sm.configAll();
        var ac = AudioController.Instance;
        Assert.False(ac.musicEnabled);
        Assert.True(ac.soundMuted);
        Assert.Equal(0.3f, AudioController.GetCategoryVolume(SoundManager.CategoryMusic));
        Assert.Equal(0.6f, AudioController.GetCategoryVolume(SoundManager.CategorySFX));
        // The SFX switch is off, so the stage volume is 0 rather than the stored 0.6.
        Assert.Equal(0f, Stage.inst.soundVolume);
        // With both switches off, play calls return null instead of a sound.
        Assert.Null(SoundManager.playMusic("bgm"));
        Assert.Null(SoundManager.playSFX("coin"));

        SoundManager.setMusicSwitchSetting(true);
        // configMusic must apply the restored switch before replayMusicAfterSetting can start
        // "bgm".
        SoundManager.configMusic();
        SoundManager.replayMusicAfterSetting("bgm");
        Assert.Equal("bgm", AudioController.GetCurrentMusic().audioID);
    }

    [Fact]
    public void PlayPauseAndStop()
    {
        Start().configAll();
        SoundManager.playMusic("bgm");
        SoundManager.playSFX("coin");
        SoundManager.pauseMusic();
        // Pausing music leaves the sound effect running.
        Assert.False(AudioController.IsPlaying("bgm"));
        Assert.True(AudioController.IsPlaying("coin"));
        SoundManager.resumeMusic();
        SoundManager.replayMusicAfterSetting("other"); // a playing track is not replaced
        Assert.Equal("bgm", AudioController.GetCurrentMusic().audioID);
        SoundManager.stopSFX("coin");
        Assert.False(AudioController.IsPlaying("coin"));
        SoundManager.stopMusic();
        Assert.Null(AudioController.GetCurrentMusic());
    }

    [Fact]
    public void AdPausesMusicAndSoundUntilItEnds()
    {
        Start().configAll();
        var ads = SingletonData<AdsManager>.Instance;
        TestGame.Frames(1);
        SoundManager.playMusic("bgm");
        SoundManager.playSFX("coin");
        ads.ShowRewardedVideoAd();
        // One frame after the ad is shown, both music and sound are paused.
        TestGame.Frames(1);
        Assert.False(AudioController.IsPlaying("bgm"));
        Assert.False(AudioController.IsPlaying("coin"));
        // Three frames later the ad has ended, so both resume.
        TestGame.Frames(3);
        Assert.True(AudioController.IsPlaying("bgm"));
        Assert.True(AudioController.IsPlaying("coin"));
        Assert.True(AudioController.IsPlaying(CommonDefine.TimeSavingSuccessSFX)); // the reward sound
    }
}
