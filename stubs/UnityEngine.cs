// Stand-in for the UnityEngine core: value math, objects/components, the frame loop, Time, Debug,
// Application, PlayerPrefs and Resources. No renderer; MonoBehaviour messages are found by reflection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
namespace UnityEngine
{
public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 zero => new Vector2(0, 0);
    public static Vector2 one => new Vector2(1, 1);
    public float sqrMagnitude => x * x + y * y;
    public float magnitude => (float)Math.Sqrt(sqrMagnitude);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static Vector2 operator *(float d, Vector2 a) => new Vector2(a.x * d, a.y * d);
    public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
    public static bool operator ==(Vector2 a, Vector2 b) => (a - b).sqrMagnitude < 1e-10f;
    public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
    public override bool Equals(object o) => o is Vector2 v && x == v.x && y == v.y;
    public override int GetHashCode() => HashCode.Combine(x, y);
    public override string ToString() => $"({x:F2}, {y:F2})";
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => new Vector3(0, 0, 0);
    internal static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    public override bool Equals(object o) => o is Vector3 v && x == v.x && y == v.y && z == v.z;
    public override int GetHashCode() => HashCode.Combine(x, y, z);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Rect
{
    public float x, y, width, height;
    public Vector2 position { get => new Vector2(x, y); set { x = value.x; y = value.y; } }
    public Vector2 size { get => new Vector2(width, height); set { width = value.x; height = value.y; } }
    public float xMin { get => x; set { float m = xMax; x = value; width = m - x; } }
    public float yMin { get => y; set { float m = yMax; y = value; height = m - y; } }
    public float xMax { get => x + width; set => width = value - x; }
    public float yMax { get => y + height; set => height = value - y; }
    public bool Contains(Vector2 p) => p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax;
    public bool Overlaps(Rect o) => o.xMax > xMin && o.xMin < xMax && o.yMax > yMin && o.yMin < yMax;
    public override string ToString() => $"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})";
}

public static class Mathf
{
    public const float PI = (float)Math.PI, Deg2Rad = PI / 180f;
    public static readonly float Epsilon = float.Epsilon;
    public static float Abs(float f) => Math.Abs(f);
    public static float Ceil(float f) => (float)Math.Ceiling(f);
    public static float Cos(float f) => (float)Math.Cos(f);
    public static float Sin(float f) => (float)Math.Sin(f);
    public static float Max(float a, float b) => a > b ? a : b;
}

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float time { get; internal set; }
    /// <summary>Frames are the clock here: the time all frames have run since the program started.</summary>
    public static float realtimeSinceStartup { get; internal set; }
}

public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);
    public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
}

public static class Application
{
    /// <summary>
    /// This property can be set here and stays at 1.0.0 until it is. In Unity, Application.version
    /// is read-only and comes from the build's settings.
    /// </summary>
    public static string version { get; set; } = "1.0.0";
    public static string persistentDataPath => Environment.GetEnvironmentVariable("GAME_SAVE_DIR") is string d && d != ""
        ? d : Path.Combine(AppContext.BaseDirectory, "save");
    /// <summary>
    /// Only writes the URL to stderr, whereas Unity opens it in the system's browser or handler.
    /// </summary>
    public static void OpenURL(string url) => Console.Error.WriteLine("OpenURL " + url);
}

public class TextAsset : Object
{
    public TextAsset(string text) { this.text = text; }
    public string text { get; }
}

public static class Resources
{
    /// <summary>The asset at path under Resources/, named without its extension; files load as TextAsset only.</summary>
    public static T Load<T>(string path) where T : Object
    {
        string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
        string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
        // Only a TextAsset is ever built, so asking for any other asset type gives null through
        // the as-cast, whereas Unity loads any kind of asset. When several files match the path
        // with different extensions, the first one wins.
        return files.Length == 0 ? null : new TextAsset(File.ReadAllText(files[0])) as T;
    }
}

// Kept in memory; Save() writes prefs.json under persistentDataPath, read back on first use.
public static class PlayerPrefs
{
    static Dictionary<string, object> data;
    static string FilePath => Path.Combine(Application.persistentDataPath, "prefs.json");
    static readonly System.Globalization.CultureInfo Inv = System.Globalization.CultureInfo.InvariantCulture;
    static Dictionary<string, object> D
    {
        get
        {
            if (data != null) return data;
            data = new Dictionary<string, object>();
            if (File.Exists(FilePath))
                foreach (var p in JsonDocument.Parse(File.ReadAllText(FilePath)).RootElement.EnumerateObject())
                {
                    var v = p.Value; string raw = v.GetRawText();
                    data[p.Name] = v.ValueKind == JsonValueKind.String ? v.GetString()
                        : raw.IndexOfAny(new[] { '.', 'e', 'E' }) >= 0 ? v.GetSingle() : (object)v.GetInt32();
                }
            return data;
        }
    }
    public static void SetInt(string key, int value) => D[key] = value;
    public static void SetFloat(string key, float value) => D[key] = value;
    public static void SetString(string key, string value) => D[key] = value ?? "";
    public static int GetInt(string key, int def = 0) => D.TryGetValue(key, out var v) && v is int i ? i : def;
    public static float GetFloat(string key, float def = 0) => D.TryGetValue(key, out var v) && v is float f ? f : def;
    public static string GetString(string key, string def = "") => D.TryGetValue(key, out var v) && v is string s ? s : def;
    public static bool HasKey(string key) => D.ContainsKey(key);
    public static void DeleteAll() { data = new Dictionary<string, object>(); if (File.Exists(FilePath)) File.Delete(FilePath); }
    public static void Save()
    {
        var parts = new List<string>();
        foreach (var kv in D)
        {
            string v = kv.Value is float f ? (float.IsFinite(f) ? f : 0).ToString("R", Inv) : JsonSerializer.Serialize(kv.Value);
            if (kv.Value is float && v.IndexOfAny(new[] { '.', 'E' }) < 0) v += ".0";
            parts.Add(JsonSerializer.Serialize(kv.Key) + ":" + v);
        }
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath, "{" + string.Join(",", parts) + "}");
    }
}

public enum HideFlags { HideInHierarchy = 1 }

public class Object
{
    internal bool destroyed;
    string _name;
    public virtual string name { get => _name; set => _name = value; }
    public HideFlags hideFlags { get; set; }
    public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
    public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object o) => ReferenceEquals(this, o);
    public override int GetHashCode() => base.GetHashCode();
    public override string ToString() => name + " (" + GetType().Name + ")";

    /// <summary>
    /// The clone gets shallow member copies of the source's own components but none of its
    /// children, and references inside it still point at the source's objects. Unity clones the
    /// whole hierarchy and remaps references within it.
    /// </summary>
    public static T Instantiate<T>(T original) where T : Object
    {
        GameObject src = original as GameObject ?? (original as Component)?.gameObject;
        if (src == null) throw new ArgumentException("Instantiate needs a GameObject or Component");
        var go = new GameObject(src.name + "(Clone)");
        go.activeSelf = src.activeSelf;
        go.transform.localPosition = src.transform.localPosition;
        go.transform.localScale = src.transform.localScale;
        T result = original is GameObject ? (T)(Object)go : null;
        foreach (var c in src.components)
        {
            if (c is Transform) { if (ReferenceEquals(c, original)) result = (T)(Object)go.transform; continue; }
            var n = (Component)c.MemberwiseClone();
            if (n is MonoBehaviour mb) mb.awoken = mb.started = mb.enabledNow = false;
            go.Attach(n);
            if (ReferenceEquals(c, original)) result = (T)(Object)n;
        }
        foreach (var c in go.components.ToArray()) if (c is MonoBehaviour m) m.Awaken();
        return result;
    }
    /// <summary>
    /// Destroys the object at once. Unity delays Destroy until after the current Update loop, so
    /// code later in the same frame still sees the object alive there.
    /// </summary>
    public static void Destroy(Object obj) => DestroyImmediate(obj);
    public static void DestroyImmediate(Object obj)
    {
        if (!obj) return;
        if (obj is GameObject go)
        {
            foreach (var ch in go.transform.children.ToArray()) DestroyImmediate(ch.gameObject);
            foreach (var c in go.components.ToArray()) DestroyImmediate(c);
            go.transform.parent = null;
        }
        else if (obj is Component c)
        {
            if (c is MonoBehaviour m)
            {
                // Only OnDestroy is sent, and only to a behaviour that has had its Awake. Unity
                // first sends OnDisable to a behaviour that is active and enabled.
                if (m.awoken) m.Send("OnDestroy");
                MonoBehaviour.loop.Remove(m);
            }
            c.gameObject?.components.Remove(c);
        }
        obj.destroyed = true;
    }
    /// <summary>
    /// The body is empty, since there are no scene loads here. In Unity this keeps the object alive
    /// across scene loads.
    /// </summary>
    public static void DontDestroyOnLoad(Object target) { }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    bool _active = true;
    public Transform transform { get; }
    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform();
        Attach(transform);
        MonoBehaviour.objects.Add(this);
    }
    internal void Attach(Component c) { c.gameObject = this; components.Add(c); }
    public bool activeSelf { get => _active; internal set => _active = value; }
    public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    public void SetActive(bool value)
    {
        if (value == _active) return;
        _active = value;
        // No OnEnable or OnDisable is sent, unlike Unity. Behaviours under this object awake on
        // their first activation, and their enabledNow flag follows the hierarchy.
        foreach (var m in Behaviours()) m.Refresh();
    }
    List<MonoBehaviour> Behaviours()
    {
        var l = new List<MonoBehaviour>();
        foreach (var c in components) if (c is MonoBehaviour m) l.Add(m);
        foreach (var ch in transform.children) l.AddRange(ch.gameObject.Behaviours());
        return l;
    }
    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T();
        Attach(c);
        if (c is MonoBehaviour m) m.Refresh();
        return c;
    }
    public T GetComponent<T>()
    {
        foreach (var c in components) if (c is T t) return t;
        return default;
    }
    // Delivers a message (as the engine does, e.g. OnCollisionEnter2D) to every behaviour on this object.
    public void SendMessage(string methodName, object value)
    {
        bool any = false;
        foreach (var c in components.ToArray()) if (c is MonoBehaviour m && !m.destroyed) any |= m.Send(methodName, new[] { value });
        // Throws when no behaviour has the method, whereas Unity's default SendMessage logs an
        // error and carries on.
        if (!any) throw new MissingMethodException("SendMessage " + methodName + " has no receiver");
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public override string name { get => gameObject?.name; set { if (gameObject != null) gameObject.name = value; } }
}

public class Transform : Component
{
    internal readonly List<Transform> children = new List<Transform>();
    Transform _parent;
    public Vector3 localPosition { get; set; }
    public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
    // Re-parenting keeps the world position, as in the engine.
    public Transform parent
    {
        get => _parent;
        set { Vector3 w = position; _parent?.children.Remove(this); _parent = value; value?.children.Add(this); position = w; }
    }
    internal Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
    public Vector3 position
    {
        get => _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition);
        set
        {
            if (_parent == null) { localPosition = value; return; }
            Vector3 s = _parent.lossyScale, d = value - _parent.position;
            localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
        }
    }
    public void Translate(Vector3 translation) => position += translation;
}

public class Behaviour : Component
{
    /// <summary>
    /// There is no enabled flag, so this follows activeInHierarchy alone. Unity's
    /// isActiveAndEnabled also requires the behaviour to be enabled.
    /// </summary>
    public bool isActiveAndEnabled => gameObject != null && gameObject.activeInHierarchy;
}

// Frame loop: Tick(dt) runs Start (once, before the first Update), then Update on every
// active and enabled behaviour. Awake runs when the behaviour first becomes active (inside AddComponent).
public class MonoBehaviour : Behaviour
{
    internal static readonly List<MonoBehaviour> loop = new List<MonoBehaviour>();
    internal static readonly List<GameObject> objects = new List<GameObject>();
    static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
    internal bool awoken, started, enabledNow;

    // Calls this behaviour's method of that name (any access, own or inherited) if it has one.
    internal bool Send(string msg, object[] args = null)
    {
        int n = args == null ? 0 : args.Length;
        var key = (GetType(), msg, n);
        if (!messages.TryGetValue(key, out var mi))
        {
            for (var t = GetType(); t != null && mi == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == msg && m.GetParameters().Length == n) { mi = m; break; }
            messages[key] = mi;
        }
        try { mi?.Invoke(this, args); }
        catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        return mi != null;
    }
    internal void Awaken()
    {
        if (!awoken && gameObject.activeInHierarchy) { awoken = true; loop.Add(this); Send("Awake"); }
        Refresh();
    }
    internal void Refresh()
    {
        if (destroyed) return;
        if (!awoken) { if (gameObject.activeInHierarchy) Awaken(); return; }
        enabledNow = isActiveAndEnabled;
    }

    public static void Tick(float dt)
    {
        Time.deltaTime = dt;
        Time.time += dt;
        Time.realtimeSinceStartup += dt;
        foreach (var m in loop.ToArray()) if (!m.destroyed && m.enabledNow && !m.started) { m.started = true; m.Send("Start"); }
        foreach (var m in loop.ToArray()) if (!m.destroyed && m.enabledNow && m.started) m.Send("Update");
    }
    public static void ResetLoop()
    {
        foreach (var m in loop) m.destroyed = true;
        foreach (var o in objects) { o.destroyed = true; foreach (var c in o.components) c.destroyed = true; }
        loop.Clear();
        objects.Clear();
        Time.deltaTime = 0; Time.time = 0;
    }
}

public class AudioListener : Behaviour { }
public class ParticleSystem : Component { }
public class TrailRenderer : Component { }
public class AudioClip : Object { public float length { get; set; } }
}
