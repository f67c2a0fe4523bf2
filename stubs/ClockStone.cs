// Stands in for ClockStone's audio toolkit (AudioController, AudioItem/AudioSubItem, AudioObject,
// SingletonMonoBehaviour). No sound device: the controller keeps what would be heard (music enabled,
// sound muted, category volumes, the current music, the sounds playing and which are paused) so the
// settings can be seen to apply. The stand-in's audio config has two categories: PlayMusic plays in
// "Music", Play in "SFX"; each audio id is one item with one clip (no audio data, length 0).
using System.Collections.Generic;
using UnityEngine;

namespace ClockStone
{
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T _instance;
    public static T Instance { get { return _instance; } }
    public static bool DoesInstanceExist() { return _instance != null; }
}

public class AudioItem
{
    public AudioSubItem[] subItems { get; internal set; }
}

public class AudioSubItem
{
    public AudioClip Clip { get; internal set; }
}

public class AudioObject
{
    public string audioID { get; internal set; }
    public string category { get; internal set; }
    public AudioItem audioItem { get; internal set; }
    internal bool paused;
}

public class AudioController : SingletonMonoBehaviour<AudioController>
{
    const string MusicCategory = "Music", SoundCategory = "SFX";

    public bool isAdditionalAudioController { get; set; }
    public bool soundMuted { get; set; }
    bool _musicEnabled = true;
    public bool musicEnabled
    {
        get { return _musicEnabled; }
        // Turning music off ends the current track; turning it on starts nothing by itself.
        set { _musicEnabled = value; if (!value) Each(o => o == _music, Remove); }
    }

    readonly Dictionary<string, float> _volumes = new Dictionary<string, float>();
    readonly Dictionary<string, AudioItem> _items = new Dictionary<string, AudioItem>();
    readonly List<AudioObject> _playing = new List<AudioObject>();
    AudioObject _music;

    void Awake() { if (!isAdditionalAudioController) _instance = this; }
    void OnDestroy() { if (_instance == this) _instance = null; }

    static AudioController I
    {
        get
        {
            if (_instance == null) Debug.LogWarning("AudioController: no instance");
            return _instance;
        }
    }

    public static AudioItem GetAudioItem(string audioId)
    {
        var c = I;
        if (c == null || string.IsNullOrEmpty(audioId)) return null;
        if (!c._items.TryGetValue(audioId, out var item))
            c._items[audioId] = item = new AudioItem { subItems = new[] { new AudioSubItem { Clip = new AudioClip() } } };
        return item;
    }

    static AudioObject Begin(string audioId, string category)
    {
        var c = I;
        if (string.IsNullOrEmpty(audioId)) return null;
        var ao = new AudioObject { audioID = audioId, category = category, audioItem = GetAudioItem(audioId) };
        c._playing.RemoveAll(o => o.audioID == audioId);
        c._playing.Add(ao);
        return ao;
    }

    public static AudioObject Play(string audioId, float volume)
    {
        // volume is ignored in this stub, while ClockStone scales the sound by it.
        if (I == null || _instance.soundMuted) return null;
        return Begin(audioId, SoundCategory);
    }

    public static AudioObject PlayMusic(string audioId, float volume, float delay)
    {
        // delay is ignored here and the music counts as started at once, while ClockStone waits
        // that long before playing.
        if (I == null || !I.musicEnabled) return null;
        StopMusic();
        return _instance._music = Begin(audioId, MusicCategory);
    }

    public static AudioObject GetCurrentMusic() { return I?._music; }
    public static bool IsPlaying(string audioId) { return I != null && I._playing.Exists(o => o.audioID == audioId && !o.paused); }
    public static float GetCategoryVolume(string category) { return I != null && I._volumes.TryGetValue(category, out var v) ? v : 1f; }

    public static void EnableMusic(bool enabled) { if (I != null) I.musicEnabled = enabled; }
    public static void MuteSound(bool muted) { if (I != null) I.soundMuted = muted; }
    public static void SetCategoryVolume(string category, float volume) { if (I != null) I._volumes[category] = volume; }

    void Each(System.Predicate<AudioObject> match, System.Action<AudioObject> action)
    {
        foreach (var o in _playing.FindAll(match)) action(o);
    }

    void Remove(AudioObject o)
    {
        _playing.Remove(o);
        if (_music == o) _music = null;
    }

    public static void PauseCategory(string category) { I?.Each(o => o.category == category, o => o.paused = true); }
    public static void UnpauseCategory(string category) { I?.Each(o => o.category == category, o => o.paused = false); }
    public static void PauseMusic() { I?.Each(o => o == _instance._music, o => o.paused = true); }
    public static void UnpauseMusic() { I?.Each(o => o == _instance._music, o => o.paused = false); }

    public static void Stop(string audioId) { I?.Each(o => o.audioID == audioId, _instance.Remove); }
    public static void StopCategory(string category) { I?.Each(o => o.category == category, _instance.Remove); }
    public static void StopMusic() { I?.Each(o => o == _instance._music, _instance.Remove); }
}
}
