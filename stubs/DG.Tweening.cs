// Stand-in for DOTween: getter/setter tweens (OutQuad ease, start value read on the first update) and
// sequences, advanced by the UnityEngine stand-in's frame loop through a hidden MonoBehaviour.
using System;
using System.Collections.Generic;
using UnityEngine;
namespace DG.Tweening
{
public delegate void TweenCallback();
public delegate T DOGetter<out T>();
public delegate void DOSetter<in T>(T value);

public class Tween
{
    internal float duration, elapsed;
    internal bool started, completed, killed;
    internal TweenCallback onComplete;
    internal virtual float Duration => duration;
    internal virtual void Apply(float dt) { }
    // Moves the tween dt seconds on; true once it has reached its end (and called OnComplete).
    internal bool Advance(float dt)
    {
        if (killed || completed) return completed;
        Apply(dt);
        if (elapsed < Duration) return false;
        completed = true;
        onComplete?.Invoke();
        return true;
    }
    public void Kill(bool complete = false)
    {
        if (killed) return;
        if (complete) Advance(float.MaxValue);
        killed = true;
        DOTween.active.Remove(this);
    }
}

public class Tweener : Tween
{
    internal Action onStart;
    internal Action<float> set;
    internal override void Apply(float dt)
    {
        if (!started) { started = true; onStart(); }
        elapsed = Math.Min(elapsed + dt, duration);
        // Progress always eases as OutQuad in this stub, since no ease can be set; in DOTween
        // OutQuad is only the default ease, which SetEase or the global default ease can change.
        float p = duration <= 0 ? 1 : elapsed / duration;
        set(1 - (1 - p) * (1 - p));
    }
}

public class Sequence : Tween
{
    readonly List<(float at, Tween t)> items = new List<(float, Tween)>();
    public Sequence Append(Tween t)
    {
        DOTween.active.Remove(t);
        items.Add((duration, t));
        duration += t.Duration;
        return this;
    }
    public Sequence AppendInterval(float interval) { duration += interval; return this; }
    internal override void Apply(float dt)
    {
        elapsed = Math.Min(elapsed + dt, duration);
        foreach (var (at, t) in items)
        {
            if (elapsed < at) break;
            if (!t.completed) t.Advance(elapsed - at - t.elapsed);
        }
    }
}

public static class TweenSettingsExtensions
{
    public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
}

public static class DOTween
{
    internal static readonly List<Tween> active = new List<Tween>();
    class Runner : MonoBehaviour { void Update() => Step(Time.deltaTime); }
    static Runner runner;

    static T Play<T>(T t) where T : Tween
    {
        // A new runner means the frame loop was reset: tweens of the old loop are dropped with it.
        if (!runner) { active.Clear(); var go = new GameObject("[DOTween]"); go.hideFlags = HideFlags.HideInHierarchy; runner = go.AddComponent<Runner>(); }
        active.Add(t);
        return t;
    }
    static void Step(float dt)
    {
        foreach (var t in active.ToArray())
            if (active.Contains(t) && t.Advance(dt)) active.Remove(t);
    }
    public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
    {
        float from = 0;
        return Play(new Tweener { duration = duration, onStart = () => from = getter(), set = p => setter(from + (endValue - from) * p) });
    }
    public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
    {
        Vector2 from = default;
        return Play(new Tweener { duration = duration, onStart = () => from = getter(), set = p => setter(from + (endValue - from) * p) });
    }
    public static Sequence Sequence() => Play(new Sequence());
    public static int KillAll()
    {
        int n = active.Count;
        foreach (var t in active.ToArray()) t.Kill();
        active.Clear();
        return n;
    }
}
}
