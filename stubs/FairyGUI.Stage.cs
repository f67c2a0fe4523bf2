// Stand-in for FairyGUI's Stage, GRoot, Window, Timers and SwipeGesture: touches come from the host or tests
// through Stage.inst.TouchBegin/TouchMove/TouchEnd; Timers and movie clips run in the UnityEngine frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
/// <summary>
/// Simulated touches come in through TouchBegin, TouchMove and TouchEnd, are hit-tested against the
/// GRoot tree and bubbled from the target to its ancestors. A click follows only when the finger
/// lifts within 10 pixels of where it went down, over the same object. Windows show by being added
/// to GRoot. A hidden MonoBehaviour advances Timers and movie clips each frame. Reset clears this
/// shared static state between tests.
/// </summary>
public class Stage
{
    static Stage _inst;
    public static Stage inst => _inst ??= new Stage();
    internal InputEvent _evt = new InputEvent();
    GObject _touchTarget;
    float _beginX, _beginY;
    bool _touching;

    public float soundVolume { get; set; } = 1;

    internal void SetInput(float x, float y) { _evt = new InputEvent { x = x, y = y }; }

    /// <summary>Finger down at stage pixels: onTouchBegin bubbles from the topmost object under it.</summary>
    public void TouchBegin(float x, float y)
    {
        if (_touching) TouchEnd(_evt.x, _evt.y);
        SetInput(x, y);
        _touching = true;
        _beginX = x;
        _beginY = y;
        _touchTarget = HitTest(x, y);
        Bubble(_touchTarget, "onTouchBegin");
    }
    /// <summary>Moves go to the object the touch began on and its ancestors.</summary>
    public void TouchMove(float x, float y)
    {
        if (!_touching) return;
        SetInput(x, y);
        Bubble(_touchTarget, "onTouchMove");
    }
    /// <summary>Finger up: onTouchEnd, then onClick when it lifts near where it began, still over that object.</summary>
    public void TouchEnd(float x, float y)
    {
        if (!_touching) return;
        SetInput(x, y);
        _touching = false;
        var target = _touchTarget;
        _touchTarget = null;
        Bubble(target, "onTouchEnd");
        if (Math.Abs(x - _beginX) > 10 || Math.Abs(y - _beginY) > 10 || target.isDisposed) return;
        for (var p = HitTest(x, y); p != null; p = p.parent)
            if (p == target)
            {
                Bubble(target, "onClick");
                return;
            }
    }

    public GObject HitTest(float x, float y) => Hit(GRoot.inst, x, y) ?? GRoot.inst;
    static GObject Hit(GObject o, float x, float y)
    {
        if (!o.visible || !o.touchable) return null;
        if (o is GComponent c)
            for (int i = c.numChildren - 1; i >= 0; i--)
            {
                var h = Hit(c.GetChildAt(i), x, y);
                if (h != null) return h;
            }
        var g = o.LocalToGlobal(new Vector2(0, 0));
        return x >= g.x && y >= g.y && x < g.x + o.width && y < g.y + o.height ? o : null;
    }

    internal static void Bubble(GObject target, string type)
    {
        if (target == null) return;
        var chain = new List<GObject>();
        for (var p = target; p != null; p = p.parent) chain.Add(p);
        var context = new EventContext { inputEvent = inst._evt };
        foreach (var o in chain)
        {
            var l = o.FindListener(type);
            if (l == null) continue;
            l.Invoke(context);
        }
    }
    internal static void Broadcast(GObject o, string type)
    {
        var children = (o as GComponent)?.GetChildren();
        o.FindListener(type)?.Call();
        if (children != null) foreach (var c in children) Broadcast(c, type);
    }

    /// <summary>For tests: empties GRoot, stops every timer and movie clip, drops the added packages and the touch.</summary>
    public static void Reset()
    {
        var root = GRoot.inst;
        foreach (var c in root._children) c.parent = null;
        root._children.Clear();
        Timers.Drop();
        GMovieClip._clips.Clear();
        UIPackage.RemoveAllPackages();
        _inst = null;
    }
}

public class GRoot : GComponent
{
    static GRoot _inst;
    public static GRoot inst => _inst ??= new GRoot();
    GRoot()
    {
        name = "GRoot";
        // The root is always 750 by 1334 here, unlike FairyGUI, whose GRoot takes the screen size.
        SetSize(750, 1334);
    }
    public void ShowWindow(Window win) { AddChild(win); }
    public void HideWindowImmediately(Window win)
    {
        if (win.parent == this) RemoveChild(win);
    }
}

/// <summary>A window on GRoot: OnInit runs when it is first shown.</summary>
public class Window : GComponent
{
    GComponent _contentPane;
    bool _inited;
    public Window()
    {
        onAddedToStage.Add(Init);
    }
    public GComponent contentPane
    {
        get => _contentPane;
        set
        {
            if (_contentPane == value) return;
            if (_contentPane != null) RemoveChild(_contentPane);
            _contentPane = value;
            if (value == null) return;
            AddChild(value);
            SetSize(value.width, value.height);
        }
    }
    public bool isShowing => parent != null;
    public void Show() { GRoot.inst.ShowWindow(this); }
    public void HideImmediately() { GRoot.inst.HideWindowImmediately(this); }
    public void Init()
    {
        if (_inited) return;
        _inited = true;
        OnInit();
    }
    protected virtual void OnInit() { }
    public override void Dispose()
    {
        if (isShowing) HideImmediately();
        base.Dispose();
    }
}

/// <summary>Calls back after a delay, a number of times (0 or less: forever), or every frame; driven by the frame loop.</summary>
public class Timers
{
    class Item
    {
        public float interval, elapsed;
        public int repeat;
        public TimerCallback callback;
        public object param;
        public bool deleted;
    }
    sealed class Engine : MonoBehaviour
    {
        internal Timers owner;
        void Update()
        {
            if (owner != _inst) return;
            owner.Update(Time.deltaTime);
            GMovieClip.TickAll(Time.deltaTime);
        }
    }

    static Timers _inst;
    static Engine _engine;
    /// <summary>The timers; their engine behaviour is made again when the frame loop dropped it.</summary>
    public static Timers inst
    {
        get
        {
            _inst ??= new Timers();
            if (!_engine) _engine = new GameObject("[FairyGUI.Timers]").AddComponent<Engine>();
            _engine.owner = _inst;
            return _inst;
        }
    }
    internal static void Drop()
    {
        if (_inst == null) return;
        _inst._items.Clear();
        _inst._toAdd.Clear();
        _inst = null;
    }

    readonly List<Item> _items = new List<Item>(), _toAdd = new List<Item>();
    static Item Find(List<Item> list, TimerCallback callback) => list.Find(i => i.callback.Equals(callback));

    public void Add(float interval, int repeat, TimerCallback callback) { Add(interval, repeat, callback, null); }
    /// <summary>Adding a callback that is already there restarts it with the new settings.</summary>
    public void Add(float interval, int repeat, TimerCallback callback, object callbackParam)
    {
        if (callback == null) return;
        var t = Find(_items, callback) ?? Find(_toAdd, callback);
        if (t == null) _toAdd.Add(t = new Item { callback = callback });
        t.interval = interval;
        t.repeat = repeat;
        t.param = callbackParam;
        t.elapsed = 0;
        t.deleted = false;
    }
    public void AddUpdate(TimerCallback callback) { Add(0, 0, callback, null); }
    public void Remove(TimerCallback callback)
    {
        var t = Find(_items, callback);
        if (t != null) t.deleted = true;
        _toAdd.RemoveAll(i => i.callback.Equals(callback));
    }

    /// <summary>One frame: timers added during it start on the next one; a callback that throws is dropped.</summary>
    internal void Update(float dt)
    {
        foreach (var t in _items.ToArray())
        {
            if (t.deleted) continue;
            t.elapsed += dt;
            if (t.elapsed < t.interval) continue;
            t.elapsed -= t.interval;
            if (t.elapsed < 0 || t.elapsed > 0.03f) t.elapsed = 0;
            if (t.repeat > 0 && --t.repeat == 0) t.deleted = true;
            try { t.callback(t.param); }
            catch (Exception e)
            {
                t.deleted = true;
                Console.Error.WriteLine($"FairyGUI: timer(interval={t.interval}, repeat={t.repeat}) callback error > {e}");
            }
        }
        _items.RemoveAll(t => t.deleted);
        _items.AddRange(_toAdd);
        _toAdd.Clear();
    }
}

/// <summary>Swipe over a host: begins on the first move of a touch that started inside the host.</summary>
public class SwipeGesture
{
    Vector2 _last;
    bool _touchBegin, _started;
    public SwipeGesture(GObject host)
    {
        this.host = host;
        onBegin = new EventListener();
        onMove = new EventListener();
        onEnd = new EventListener();
        Enable(true);
    }
    public GObject host { get; private set; }
    public EventListener onBegin { get; }
    public EventListener onMove { get; }
    public EventListener onEnd { get; }
    /// <summary>Offset since the previous move.</summary>
    public Vector2 delta { get; private set; }

    public void Enable(bool value)
    {
        if (host == null) return;
        if (value)
        {
            host.onTouchBegin.Add(TouchBegin);
            host.onTouchMove.Add(TouchMove);
            host.onTouchEnd.Add(TouchEnd);
        }
        else
        {
            _started = _touchBegin = false;
            host.onTouchBegin.Remove(TouchBegin);
            host.onTouchMove.Remove(TouchMove);
            host.onTouchEnd.Remove(TouchEnd);
        }
    }
    void TouchBegin(EventContext context)
    {
        _last = host.GlobalToLocal(context.inputEvent.position);
        delta = new Vector2(0, 0);
        _started = false;
        _touchBegin = true;
    }
    void TouchMove(EventContext context)
    {
        if (!_touchBegin) return;
        var pt = host.GlobalToLocal(context.inputEvent.position);
        delta = new Vector2(pt.x - _last.x, pt.y - _last.y);
        if (delta.x == 0 && delta.y == 0) return;
        _last = pt;
        if (!_started)
        {
            _started = true;
            onBegin.Call(context.inputEvent);
        }
        onMove.Call(context.inputEvent);
    }
    void TouchEnd(EventContext context)
    {
        _touchBegin = false;
        if (!_started) return;
        _started = false;
        onEnd.Call(context.inputEvent);
    }
}
}
