// Stand-in for the FairyGUI UI library: display tree, events, controllers, transitions, movie clips. No renderer.
// Positions are stage pixels (y down); each object's DisplayObject owns a GameObject whose transform holds the
// world position (units, y up, 1 px = 0.01).
using System;
using System.Collections.Generic;
using UnityEngine;
using FairyGUI.Utils;

namespace FairyGUI
{
public delegate void EventCallback0();
public delegate void EventCallback1(EventContext context);
public delegate void TimerCallback(object param);
public delegate void PlayCompleteCallback();
public delegate void TransitionHook();

public class InputEvent
{
    public float x { get; internal set; }
    public float y { get; internal set; }
    public Vector2 position => new Vector2(x, y);
}

public class EventContext
{
    public object data { get; set; }
    public InputEvent inputEvent { get; internal set; }
}

public class EventListener
{
    EventCallback0 _cb0;
    EventCallback1 _cb1;
    public bool isEmpty => _cb0 == null && _cb1 == null;
    public void Add(EventCallback0 callback) { _cb0 -= callback; _cb0 += callback; }
    public void Add(EventCallback1 callback) { _cb1 -= callback; _cb1 += callback; }
    public void Remove(EventCallback0 callback) { _cb0 -= callback; }
    public void Remove(EventCallback1 callback) { _cb1 -= callback; }
    public void Call() { Call(null); }
    public void Call(object data)
    {
        if (isEmpty) return;
        Invoke(new EventContext { data = data, inputEvent = data as InputEvent ?? Stage.inst._evt });
    }
    internal void Invoke(EventContext context)
    {
        _cb1?.Invoke(context);
        _cb0?.Invoke();
    }
}

/// <summary>Holds the GameObject of a GObject; y and xy are the local pixels read back from its transform.</summary>
public class DisplayObject
{
    readonly GObject _owner;
    GameObject _go;
    Vector3 _written;
    internal DisplayObject(GObject owner) { _owner = owner; }
    public GameObject gameObject
    {
        get
        {
            // The GameObject is made only on first access, and only from then on are positions
            // written to its transform. FairyGUI's DisplayObject creates its GameObject when it is
            // constructed.
            if (_go == null) { _go = new GameObject(_owner.name); Sync(); }
            return _go;
        }
    }
    internal Vector3 World()
    {
        if (_go != null) return _go.transform.position;
        var p = ParentWorld();
        return new Vector3(p.x + _owner.x * 0.01f, p.y - _owner.y * 0.01f, p.z);
    }
    Vector3 ParentWorld() => _owner.parent == null ? new Vector3(0, 0, 0) : _owner.parent.displayObject.World();
    /// <summary>Writes the world position of this object and of its descendants.</summary>
    internal void Sync()
    {
        if (_go != null)
        {
            var p = ParentWorld();
            _written = new Vector3(p.x + _owner.x * 0.01f, p.y - _owner.y * 0.01f, p.z);
            _go.transform.position = _written;
        }
        if (_owner is GComponent c) foreach (var child in c._children) child.displayObject.Sync();
    }
    public Vector2 xy
    {
        get
        {
            if (_go == null) return _owner.xy;
            var t = _go.transform.position;
            if (t.x == _written.x && t.y == _written.y) return _owner.xy;
            var p = ParentWorld();
            return new Vector2((t.x - p.x) * 100f, (p.y - t.y) * 100f);
        }
    }
    public float y => xy.y;
    internal void Destroy()
    {
        if (_go != null) UnityEngine.Object.Destroy(_go);
        _go = null;
    }
}

public class GObject
{
    float _x, _y, _width, _height;
    Dictionary<string, EventListener> _listeners;
    public GObject() { displayObject = new DisplayObject(this); }

    public string name { get; set; } = "";
    public GComponent parent { get; internal set; }
    public DisplayObject displayObject { get; }
    public bool isDisposed { get; private set; }
    public bool visible { get; set; } = true;
    public bool touchable { get; set; } = true;
    public float alpha { get; set; } = 1;
    public float rotation { get; set; }
    public float scaleX { get; set; } = 1;
    public float scaleY { get; set; } = 1;
    public void SetScale(float sx, float sy) { scaleX = sx; scaleY = sy; }

    public float x { get => _x; set => SetXY(value, _y); }
    public float y { get => _y; set => SetXY(_x, value); }
    public Vector2 xy { get => new Vector2(_x, _y); set => SetXY(value.x, value.y); }
    public void SetXY(float xv, float yv)
    {
        _x = xv;
        _y = yv;
        displayObject.Sync();
    }
    public float width { get => _width; set => SetSize(value, _height); }
    public float height { get => _height; set => SetSize(_width, value); }
    public Vector2 size { get => new Vector2(_width, _height); set => SetSize(value.x, value.y); }
    /// <summary>
    /// Only the two fields are set: no size-changed event and no relations follow, unlike
    /// FairyGUI's SetSize.
    /// </summary>
    public void SetSize(float w, float h) { _width = w; _height = h; }
    public float actualWidth => _width * Math.Abs(scaleX);
    public float actualHeight => _height * Math.Abs(scaleY);

    public virtual string text { get => null; set { } }
    public GComponent asCom => this as GComponent;

    /// <summary>True while the object hangs under GRoot.</summary>
    public bool onStage
    {
        get
        {
            for (GObject p = this; p != null; p = p.parent) if (p is GRoot) return true;
            return false;
        }
    }
    internal bool shownOnStage
    {
        get
        {
            for (GObject p = this; p != null; p = p.parent)
            {
                if (!p.visible) return false;
                if (p is GRoot) return true;
            }
            return false;
        }
    }

    /// <summary>Top-left corner of this object in stage pixels.</summary>
    Vector2 GlobalOrigin()
    {
        var l = displayObject.xy;
        if (parent == null) return l;
        var p = parent.GlobalOrigin();
        return new Vector2(p.x + l.x, p.y + l.y);
    }
    public Vector2 LocalToGlobal(Vector2 pt)
    {
        var o = GlobalOrigin();
        return new Vector2(o.x + pt.x, o.y + pt.y);
    }
    public Vector2 GlobalToLocal(Vector2 pt)
    {
        var o = GlobalOrigin();
        return new Vector2(pt.x - o.x, pt.y - o.y);
    }

    internal EventListener Listener(string type)
    {
        _listeners ??= new Dictionary<string, EventListener>();
        if (!_listeners.TryGetValue(type, out var l)) _listeners[type] = l = new EventListener();
        return l;
    }
    internal EventListener FindListener(string type) =>
        _listeners != null && _listeners.TryGetValue(type, out var l) && !l.isEmpty ? l : null;
    public EventListener onClick => Listener("onClick");
    public EventListener onTouchBegin => Listener("onTouchBegin");
    public EventListener onTouchMove => Listener("onTouchMove");
    public EventListener onTouchEnd => Listener("onTouchEnd");
    public EventListener onAddedToStage => Listener("onAddedToStage");

    /// <summary>Raises onClick on this object and its ancestors, as a tap in its centre would.</summary>
    public void FireClick()
    {
        var c = LocalToGlobal(new Vector2(width / 2, height / 2));
        Stage.inst.SetInput(c.x, c.y);
        Stage.Bubble(this, "onClick");
    }

    public void RemoveFromParent() { parent?.RemoveChild(this); }

    public virtual void Dispose()
    {
        if (isDisposed) return;
        isDisposed = true;
        RemoveFromParent();
        _listeners = null;
        displayObject.Destroy();
    }
}

public class GComponent : GObject
{
    internal readonly List<GObject> _children = new List<GObject>();
    readonly List<Controller> _controllers = new List<Controller>();
    readonly List<Transition> _transitions = new List<Transition>();
    bool _built;

    public int numChildren => _children.Count;
    public List<Controller> Controllers => _controllers;

    public GObject AddChild(GObject child) => AddChildAt(child, _children.Count);
    public GObject AddChildAt(GObject child, int index)
    {
        if (index < 0 || index > _children.Count) throw new ArgumentOutOfRangeException(nameof(index), "Invalid child index");
        if (child.parent == this)
        {
            SetChildIndex(child, index);
            return child;
        }
        child.RemoveFromParent();
        _children.Insert(index, child);
        child.parent = this;
        child.displayObject.Sync();
        if (onStage) Stage.Broadcast(child, "onAddedToStage");
        return child;
    }
    public GObject RemoveChild(GObject child, bool dispose = false)
    {
        int i = _children.IndexOf(child);
        if (i >= 0) RemoveChildAt(i, dispose);
        return child;
    }
    public GObject RemoveChildAt(int index, bool dispose = false)
    {
        var child = _children[index];
        _children.RemoveAt(index);
        child.parent = null;
        child.displayObject.Sync();
        if (dispose) child.Dispose();
        return child;
    }
    public GObject GetChild(string name) => _children.Find(c => c.name == name);
    public GObject GetChildAt(int index) => _children[index];
    public GObject[] GetChildren() => _children.ToArray();
    public void SetChildIndex(GObject child, int index)
    {
        int old = _children.IndexOf(child);
        if (old < 0) throw new ArgumentException("Not a child of this container");
        _children.RemoveAt(old);
        _children.Insert(Math.Max(0, Math.Min(index, _children.Count)), child);
    }

    public Controller GetController(string name) => _controllers.Find(c => c.name == name);
    public Controller GetControllerAt(int index) => _controllers[index];
    public Transition GetTransitionAt(int index) => _transitions[index];
    /// <summary>
    /// Empty because nothing is rendered; in FairyGUI this makes the display container work out its
    /// draw batching again.
    /// </summary>
    public void InvalidateBatchingState() { }

    /// <summary>Called by UIPackage after ConstructFromXML built the component.</summary>
    public virtual void ConstructFromResource() { }

    /// <summary>Builds size, controllers, children and transitions from the component's view XML.</summary>
    public virtual void ConstructFromXML(XML xml)
    {
        if (xml == null || _built) return;
        _built = true;
        var size = xml.GetAttributePair("size");
        if (size != null) SetSize(size[0], size[1]);
        foreach (var c in xml.Elements("controller"))
            _controllers.Add(new Controller(this, c.GetAttribute("name", ""), c.GetAttribute("pages", ""), c.GetAttributeInt("selected")));
        var list = xml.GetNode("displayList");
        if (list != null)
            foreach (var e in list.Elements())
            {
                var child = AddChild(UIPackage.CreateChild(xml, e));
                // gearDisplay="controller:page,page": the child shows only on those pages of its parent's controller.
                var gear = e.GetAttribute("gearDisplay")?.Split(':');
                if (gear != null) _gears.Add((child, GetController(gear[0]), gear[1].Split(',')));
            }
        foreach (var t in xml.Elements("transition")) _transitions.Add(new Transition(t));
        ApplyGears();
    }

    readonly List<(GObject child, Controller controller, string[] pages)> _gears = new List<(GObject, Controller, string[])>();

    internal void ApplyGears()
    {
        foreach (var g in _gears) g.child.visible = Array.IndexOf(g.pages, g.controller.selectedPage) >= 0;
    }

    public override void Dispose()
    {
        if (isDisposed) return;
        foreach (var t in _transitions) t.Stop();
        for (int i = _children.Count - 1; i >= 0; i--)
        {
            var child = _children[i];
            _children.RemoveAt(i);
            child.parent = null;
            child.Dispose();
        }
        base.Dispose();
    }
}

public class GButton : GComponent
{
    string _title = "";
    public string title
    {
        get => _title;
        set
        {
            _title = value;
            var t = GetChild("title");
            if (t != null) t.text = value;
        }
    }
    public override string text { get => title; set => title = value; }
}

public class GProgressBar : GComponent
{
    public double max { get; set; } = 100;
    /// <summary>
    /// Value and max are only stored: no bar child is resized and no title text is updated, as
    /// FairyGUI's GProgressBar does when either changes.
    /// </summary>
    public double value { get; set; }
}

public class GTextField : GObject
{
    string _text = "";
    public override string text { get => _text; set => _text = value ?? ""; }
}

public class GLoader : GObject
{
    /// <summary>
    /// Only stored: no texture or component is loaded or shown, while FairyGUI's GLoader loads the
    /// content the url names.
    /// </summary>
    public string url { get; set; }
}

public class GImage : GObject { }

public class GGraph : GObject { }

/// <summary>Frame animation: frames advance by interval while playing and shown on stage.</summary>
public class GMovieClip : GObject
{
    internal static readonly List<GMovieClip> _clips = new List<GMovieClip>();
    int _frame, _start, _end, _times, _endAt, _status; // status 0 playing, 1 next round, 2 ending, 3 ended
    float _elapsed;
    public GMovieClip()
    {
        _clips.Add(this);
        _ = Timers.inst;
    }
    public int frameCount { get; private set; }
    public float interval { get; set; } = 0.1f;
    public bool playing { get; set; } = true;
    public EventListener onPlayEnd => Listener("onPlayEnd");
    public int frame
    {
        get => _frame;
        set
        {
            _frame = Math.Max(0, Math.Min(value, frameCount - 1));
            _elapsed = 0;
        }
    }
    internal void Setup(int frames, float frameInterval)
    {
        frameCount = frames;
        if (frameInterval > 0) interval = frameInterval;
        SetPlaySettings();
    }
    public void SetPlaySettings() { SetPlaySettings(0, -1, 0, -1); }
    /// <summary>Plays from start to end (-1: last frame) times times (0: forever), then rests on endAt (-1: end).</summary>
    public void SetPlaySettings(int start, int end, int times, int endAt)
    {
        _start = start;
        _end = end == -1 || end > frameCount - 1 ? frameCount - 1 : end;
        _times = times;
        _endAt = endAt == -1 ? _end : endAt;
        _status = 0;
        frame = start;
    }
    internal static void TickAll(float dt)
    {
        foreach (var c in _clips.ToArray())
            if (c.playing && c._status != 3 && !c.isDisposed && c.shownOnStage) c.Advance(dt);
    }
    void Advance(float dt)
    {
        if (frameCount == 0) return;
        _elapsed += dt;
        while (_elapsed >= interval && playing && _status != 3)
        {
            _elapsed -= interval;
            Step();
        }
    }
    void Step()
    {
        _frame++;
        if (_frame > frameCount - 1) _frame = 0;
        if (_status == 1)
        {
            _frame = _start;
            _status = 0;
        }
        else if (_status == 2)
        {
            _frame = _endAt;
            _status = 3;
            FindListener("onPlayEnd")?.Call();
        }
        else if (_frame == _end)
        {
            if (_times > 0) _status = --_times == 0 ? 2 : 1;
            else if (_start != 0) _status = 1;
        }
    }
    public override void Dispose()
    {
        _clips.Remove(this);
        base.Dispose();
    }
}

public class Controller
{
    readonly List<string> _pages;
    int _selectedIndex;
    EventListener _onChanged;
    internal Controller(GComponent parent, string name, string pages, int selected)
    {
        this.parent = parent;
        this.name = name;
        _pages = new List<string>(pages.Split(',', StringSplitOptions.RemoveEmptyEntries));
        _selectedIndex = _pages.Count == 0 ? -1 : selected;
        previousIndex = -1;
    }
    public string name { get; set; }
    public GComponent parent { get; }
    public EventListener onChanged => _onChanged ??= new EventListener();
    public int previousIndex { get; private set; }
    public int selectedIndex
    {
        get => _selectedIndex;
        set
        {
            if (value < -1 || value >= _pages.Count) throw new IndexOutOfRangeException("index out of bounds: " + value);
            if (_selectedIndex == value) return;
            previousIndex = _selectedIndex;
            _selectedIndex = value;
            parent?.ApplyGears();
            _onChanged?.Call();
        }
    }
    /// <summary>Selects the page by name; a name the controller lacks leaves it on its page.</summary>
    public string selectedPage
    {
        get => _selectedIndex < 0 ? null : _pages[_selectedIndex];
        set
        {
            // FairyGUI's Controller instead selects the first page for a name it does not have.
            int i = _pages.IndexOf(value);
            if (i >= 0) selectedIndex = i; // a page the controller lacks leaves it where it is
        }
    }
}

/// <summary>A timeline of the view's duration with labels; hooks run when the play time passes their label.</summary>
public class Transition
{
    readonly List<KeyValuePair<string, float>> _labels = new List<KeyValuePair<string, float>>();
    readonly Dictionary<string, TransitionHook> _hooks = new Dictionary<string, TransitionHook>();
    readonly TimerCallback _tick;
    int _times;
    float _delay, _elapsed;
    PlayCompleteCallback _onComplete;
    /// <summary>
    /// Only the name, duration and labels are read: keyframes that move, fade or otherwise change
    /// objects are never applied, while FairyGUI's Transition tweens them on its targets.
    /// </summary>
    internal Transition(XML xml)
    {
        name = xml.GetAttribute("name", "");
        totalDuration = xml.GetAttributeFloat("duration");
        foreach (var l in xml.Elements("label"))
            _labels.Add(new KeyValuePair<string, float>(l.GetAttribute("name", ""), l.GetAttributeFloat("time")));
        _tick = Tick;
    }
    public string name { get; }
    public float totalDuration { get; }
    public bool playing { get; private set; }

    public void Play() { Play(1, 0, null); }
    public void Play(int times) { Play(times, 0, null); }
    /// <summary>times: rounds to play (0 or less: forever); a playing transition is first completed.</summary>
    public void Play(int times, float delay, PlayCompleteCallback onComplete)
    {
        Stop(true, true);
        _times = times;
        _delay = delay;
        _elapsed = 0;
        _onComplete = onComplete;
        playing = true;
        Timers.inst.AddUpdate(_tick);
        if (delay <= 0) Begin();
    }
    public void Stop() { Stop(true, false); }
    public void Stop(bool setToComplete, bool processCallback)
    {
        if (!playing) return;
        playing = false;
        Timers.inst.Remove(_tick);
        var cb = _onComplete;
        _onComplete = null;
        if (processCallback) cb?.Invoke();
    }
    public void SetHook(string label, TransitionHook callback)
    {
        if (!_labels.Exists(l => l.Key == label))
            Console.Error.WriteLine($"FairyGUI: label '{label}' not defined in transition({name})");
        _hooks[label] = callback;
    }

    void Begin()
    {
        FireHooks(-1, 0);
        if (playing && totalDuration <= 0) Complete();
    }
    void Tick(object param)
    {
        float dt = Time.deltaTime;
        if (_delay > 0)
        {
            _delay -= dt;
            if (_delay > 0) return;
            dt = -_delay;
            _delay = 0;
            Begin();
        }
        float from = _elapsed;
        _elapsed += dt;
        while (playing)
        {
            FireHooks(from, Math.Min(_elapsed, totalDuration));
            if (!playing || _elapsed < totalDuration) return;
            if (_times > 0 && --_times == 0)
            {
                Complete();
                return;
            }
            _elapsed -= totalDuration;
            from = -1;
        }
    }
    void FireHooks(float from, float to)
    {
        foreach (var l in _labels.ToArray())
            if (l.Value > from && l.Value <= to && playing && _hooks.TryGetValue(l.Key, out var h)) h?.Invoke();
    }
    void Complete()
    {
        playing = false;
        Timers.inst.Remove(_tick);
        var cb = _onComplete;
        _onComplete = null;
        cb?.Invoke();
    }
}
}
