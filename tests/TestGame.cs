// Test support: global state back to a fresh start, and the frame loop run for a while.
using System;
using System.Reflection;
using UnityEngine;

public static class TestGame
{
    /// <summary>Clears PlayerPrefs (memory and file), every SingletonData instance, the frame loop, the stage and tweens.</summary>
    public static void Reset()
    {
        PlayerPrefs.DeleteAll();
        foreach (Type t in typeof(Common).Assembly.GetTypes())
        {
            if (!t.IsClass || t.IsAbstract || t.ContainsGenericParameters || t.Name.Contains('<')
                || t.GetConstructor(Type.EmptyTypes) == null) continue;
            var f = typeof(SingletonData<>).MakeGenericType(t).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
            // The game never drops a singleton: a dropped one must not finalize later on the GC thread (AdsManager's tears down ads).
            if (f.GetValue(null) is object old) GC.SuppressFinalize(old);
            f.SetValue(null, null);
        }
        MonoBehaviour.ResetLoop();
        FairyGUI.Stage.Reset();
        DG.Tweening.DOTween.KillAll();
        MoPubManager.Reset();
    }

    /// <summary>Runs the frame loop in 1/30 s steps for about the given time.</summary>
    public static void Frames(float seconds)
    {
        for (int i = (int)Math.Round(seconds * 30); i > 0; i--) MonoBehaviour.Tick(1f / 30);
    }
}
