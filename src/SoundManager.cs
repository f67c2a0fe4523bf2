/*
 * Drives ClockStone's AudioController and stores the music and SFX preferences. OnInit loads the
 * AudioController prefab, instantiates it hidden, keeps it across scene loads and adds an
 * AudioListener. The saved on/off switches and volumes live in Common's custom settings.
 * configMusic and configSFX read them back and apply them to the categories, so the set…Setting
 * methods must be followed by a config call to take effect.
 */
using UnityEngine;
using FairyGUI;
using ClockStone;

internal sealed class SoundManager : SingletonData<SoundManager>
{
    public const string kAudioFileSuffix = "ogg";

    public const string kGameMusicSwitch = "GameMusicSwitch";
    public const string kGameMusicVolume = "GameMusicVolume";
    public const string kGameSFXSwitch = "GameSFXSwitch";
    public const string kGameSFXVolume = "GameSFXVolume";

    public const float kDefaultMusicVolume = 1f;
    public const float kDefaultSFXVolume = 1f;

    public const string CategoryMusic = "Music";
    public const string CategorySFX = "SFX";

    public SoundManager() {}

    protected override void OnInit()
    {
        // AUDIOコントローラーのインスタンスを読み込んで、生成する
        Common.PropertyTestLog("Profile SoundManager OnInit ");
        // The prefab instance is the audio controller that every static method below talks to
        // through AudioController.
        Transform prefab = SingletonData<FileUtils>.Instance.LoadFromFile<Transform>("AudioController.prefab");
        Common.PropertyTestLog("Profile SoundManager LoadFromFile ");

        GameObject instance = UnityEngine.Object.Instantiate(prefab).gameObject;
        Common.PropertyTestLog("Profile SoundManager Instantiate ");

        instance.hideFlags = HideFlags.HideInHierarchy;
        instance.SetActive(true);
        Common.PropertyTestLog("Profile SoundManager SetActive ");

        // Kept across scene loads, so music and settings persist when scenes change.
        GameObject.DontDestroyOnLoad(instance);
        instance.AddComponent<AudioListener>();
        Common.PropertyTestLog("Profile SoundManager AddComponent GetCategory ");
    }

    #region settings

    public void configAll()
    {
        configMusic();
        configSFX();
    }

    /// <summary>
    /// The saved switch is inverted into a mute flag, and then the saved volume is applied to the
    /// Music category.
    /// </summary>
    public static void configMusic()
    {
        bool isMusicOn = getMusicSwitchSetting();
        setMusicMuted(!isMusicOn);

        float curMusicVolume = getMusicVolumeSetting();
        setMusicVolume(curMusicVolume);
    }

    public static void configSFX()
    {
        bool isSFXOn = getSFXSwitchSetting();
        setSFXMuted(!isSFXOn);

        float curSFXVolume = getSFXVolumeSetting();
        setSFXVolume(curSFXVolume);
    }

    /// <summary>
    /// Acts only on additional AudioControllers, and does nothing for null or missing components.
    /// Only the switches are applied here, not the volumes.
    /// </summary>
    public static void configWithComponent(GameObject go)
    {
        if(go == null)
        {
            return;
        }

        var ac = go.GetComponent<AudioController>();
        if(ac == null)
        {
            return;
        }

        if(ac.isAdditionalAudioController == false)
        {
            return;
        }

        bool isMusicOn = getMusicSwitchSetting();
        ac.musicEnabled = isMusicOn;

        bool isSFXOn = getSFXSwitchSetting();
        ac.soundMuted = !isSFXOn;
    }
    #endregion

    #region util

    /// <summary>
    /// "title" becomes "title.ogg".
    /// </summary>
    public string getFileName(string fileName)
    {
        string fileNameSuffixed = string.Format("{0}.{1}", fileName, kAudioFileSuffix);
        return fileNameSuffixed;
    }

    /// <summary>
    /// Starts audioId only when no music is current, so playing music is never restarted.
    /// </summary>
    public static void replayMusicAfterSetting(string audioId)
    {
        var cur = AudioController.GetCurrentMusic();
        if(ObjectConvert.isNull(cur) == false)
        {
            return;
        }

        // 音楽を再生
        playMusic(audioId);
    }

    /// <summary>
    /// index picks a sub-item of the audio item. The default is its first clip.
    /// </summary>
    public static float getAudioLength(string audioId, int index = 0)
    {
        var item = AudioController.GetAudioItem(audioId);
        return item.subItems[index].Clip.length;
    }
    #endregion

    #region song

    public static void setMusicMuted(bool muted)
    {
        AudioController.EnableMusic(!muted);
    }

    public static void setMusicVolume(float volume)
    {
        AudioController.SetCategoryVolume(CategoryMusic, volume);
    }

    /// <summary>
    /// Returns null when AudioController starts nothing. Otherwise each sub-item clip is logged
    /// before the object is returned.
    /// </summary>
    public static AudioObject playMusic(string audioId, float volume = 1f, float delay = 0f)
    {
        // 音楽再生
        var audio = AudioController.PlayMusic(audioId, volume, delay);
        if(audio == null)
        {
            return null;
        }

        var items = audio.audioItem.subItems;
        foreach(var item in items)
        {
            Debug.Log("item.Clip: " + item.Clip);
        }
        return audio;
    }

    public static void pauseMusic()
    {
        AudioController.PauseMusic();
    }

    public static void resumeMusic()
    {
        AudioController.UnpauseMusic();
    }

    public static void stopMusic()
    {
        // Returns when no AudioController instance exists, so stopping is a no-op then.
        if(SingletonMonoBehaviour<AudioController>.DoesInstanceExist() == false)
        {
            return;
        }

        AudioController.StopMusic();
    }

    #endregion

    #region sfx

    public static void setSFXMuted(bool muted)
    {
        AudioController.MuteSound(muted);
        // FairyGUI's stage sound follows the SFX switch, but unmuting sets it to 1 rather than to
        // the saved SFX volume.
        Stage.inst.soundVolume = (muted) ? (0) : (1);
    }

    public static void setSFXVolume(float volume)
    {
        AudioController.SetCategoryVolume(CategorySFX, volume);
    }

    public static AudioObject playSFX(string audioId, float volume = 1f)
    {
        // SFX再生
        var ao = AudioController.Play(audioId, volume);
        return ao;
    }

    public static void stopSFX(string audioId)
    {
        if(SingletonMonoBehaviour<AudioController>.DoesInstanceExist() == false)
        {
            return;
        }

        AudioController.Stop(audioId);
    }

    public static void pauseSFX()
    {
        AudioController.PauseCategory(CategorySFX);
    }

    public static void resumeSFX()
    {
        AudioController.UnpauseCategory(CategorySFX);
    }

    public static void stopSFX()
    {
        if(SingletonMonoBehaviour<AudioController>.DoesInstanceExist() == false)
        {
            return;
        }

        AudioController.StopCategory(CategorySFX);
    }
    #endregion

    #region setting

    public static bool getMusicSwitchSetting()
    {
        return Common.getCustomSwitch(kGameMusicSwitch);
    }

    public static float getMusicVolumeSetting()
    {
        // kDefaultMusicVolume (1) is passed as the fallback for an unset value.
        return ObjectConvert.toFloat(Common.getCustomValue(kGameMusicVolume, kDefaultMusicVolume));
    }

    public static bool getSFXSwitchSetting()
    {
        return Common.getCustomSwitch(kGameSFXSwitch);
    }

    public static float getSFXVolumeSetting()
    {
        return ObjectConvert.toFloat(Common.getCustomValue(kGameSFXVolume, kDefaultSFXVolume));
    }

    public static void setMusicSwitchSetting(bool value)
    {
        // Only stores the value. configMusic applies it.
        Common.setCustomSwitch(value, kGameMusicSwitch);
    }

    public static void setMusicVolumeSetting(float volume)
    {
        Common.setCustomValue(volume, kGameMusicVolume);
    }

    public static void setSFXSwitchSetting(bool value)
    {
        Common.setCustomSwitch(value, kGameSFXSwitch);
    }

    public static void setSFXVolumeSetting(float volume)
    {
        Common.setCustomValue(volume, kGameSFXVolume);
    }
    #endregion
}
