using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using Spine;
using Spine.Unity;
using DG.Tweening;
using UnityEngine.Purchasing;
namespace ClockStone
{
// ==== AudioController
public class AudioController : SingletonMonoBehaviour<AudioController>
{
    public static AudioItem GetAudioItem(string audioId) { throw new System.NotImplementedException(); }
    public static AudioObject GetCurrentMusic() { throw new System.NotImplementedException(); }
    public static AudioObject Play(string audioId, float volume) { throw new System.NotImplementedException(); }
    public static AudioObject PlayMusic(string audioId, float volume, float delay) { throw new System.NotImplementedException(); }
    public static void EnableMusic(bool enabled) { throw new System.NotImplementedException(); }
    public static void MuteSound(bool muted) { throw new System.NotImplementedException(); }
    public static void PauseCategory(string category) { throw new System.NotImplementedException(); }
    public static void PauseMusic() { throw new System.NotImplementedException(); }
    public static void SetCategoryVolume(string category, float volume) { throw new System.NotImplementedException(); }
    public static void Stop(string audioId) { throw new System.NotImplementedException(); }
    public static void StopCategory(string category) { throw new System.NotImplementedException(); }
    public static void StopMusic() { throw new System.NotImplementedException(); }
    public static void UnpauseCategory(string category) { throw new System.NotImplementedException(); }
    public static void UnpauseMusic() { throw new System.NotImplementedException(); }
    public bool isAdditionalAudioController { get; set; }
    public bool musicEnabled { get; set; }
    public bool soundMuted { get; set; }
}

// ==== AudioItem
public class AudioItem
{
    public AudioSubItem[] subItems { get; set; }
}

// ==== AudioObject
public class AudioObject
{
    public AudioItem audioItem { get; set; }
}

// ==== AudioSubItem
public class AudioSubItem
{
    public AudioClip Clip { get; set; }
}

// ==== SingletonMonoBehaviour<T>
public class SingletonMonoBehaviour<T> : MonoBehaviour
{
    public static bool DoesInstanceExist() { throw new System.NotImplementedException(); }
}

}
