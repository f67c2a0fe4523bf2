// The game's own framework: singletons, user defaults, localised strings, configs, clock, timers, small helpers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

// SingletonData<T>: one instance per T, made on first use, then OnInit()
public class SingletonData<T> where T : new()
{
    static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
                SingletonData<T> singleton = _instance as SingletonData<T>;
                if (singleton != null)
                {
                    singleton.OnInit();
                }
            }
            return _instance;
        }
    }

    protected virtual void OnInit()
    {
    }
}

// DataHandler<T>, ConfigHandler<T>: the same singleton, named for saved data and for configs
public class DataHandler<T> : SingletonData<T> where T : new()
{
}

public class ConfigHandler<T> : SingletonData<T> where T : new()
{
}

public static class Common
{
    static Dictionary<string, object> _strings;

    /// <summary>Parsed Resources/Config/&lt;name&gt;.json (Dictionary/List/long/double/bool/string).</summary>
    public static object loadConfig(string name)
    {
        return ObjectConvert.jsonDecode(Resources.Load<TextAsset>(Path.Combine("Config", name)).text);
    }

    /// <summary>The text for key from Localizable.json, or the key itself. The flag picks no other table here.</summary>
    public static string LocalizedStringForKey(this string key, bool flag = false)
    {
        if (_strings == null)
        {
            _strings = (Dictionary<string, object>)loadConfig("Localizable");
        }
        object text;
        return key != null && _strings.TryGetValue(key, out text) ? (string)text : key;
    }

    public static bool IsChineseLanguage()
    {
        return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh";
    }

    public static void PropertyTestLog(string message)
    {
        if (CommonConfig.IsDev())
        {
            Debug.Log(message);
        }
    }

    // User defaults over PlayerPrefs; every change is saved at once.
    public static bool BoolFromUserDefaults(string key)
    {
        return PlayerPrefs.GetInt(key, 0) != 0;
    }

    public static string StringFromUserDefaults(string key)
    {
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : null;
    }

    public static void SetBoolToUserDefaults(bool value, string key)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
        saveUserDefaults();
    }

    public static void SetIntegerToUserDefaults(int value, string key)
    {
        PlayerPrefs.SetInt(key, value);
        saveUserDefaults();
    }

    public static void SetStringToUserDefaults(string value, string key)
    {
        PlayerPrefs.SetString(key, value);
        saveUserDefaults();
    }

    static void saveUserDefaults()
    {
        PlayerPrefs.Save();
    }

    // Custom switches are on until turned off; custom values fall back to the given default.
    public static bool getCustomSwitch(string key)
    {
        return PlayerPrefs.GetInt(key, 1) != 0;
    }

    public static void setCustomSwitch(bool value, string key)
    {
        SetBoolToUserDefaults(value, key);
    }

    public static object getCustomValue(string key, float defaultValue)
    {
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetFloat(key, defaultValue) : defaultValue;
    }

    public static void setCustomValue(float value, string key)
    {
        PlayerPrefs.SetFloat(key, value);
        saveUserDefaults();
    }
}

public static class CommonConfig
{
    const string AppId = "com.example.idlefarm";

    public static bool IsDev()
    {
#if DEBUG
        return true;
#else
        return false;
#endif
    }

    public static string GetReviewUrl()
    {
        return "market://details?id=" + AppId;
    }
}

public static class CommonDefine
{
    public const string TimeSavingSuccessSFX = "TimeSavingSuccess";
}

// NTPManger: the clock in seconds; tests move it with offset
public class NTPManger : SingletonData<NTPManger>
{
    public double offset;
    // The clock is read once, then runs on with the time since the game started, as an NTP sync does.
    readonly double _syncTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0;
    readonly float _syncStartup = UnityEngine.Time.realtimeSinceStartup;
    public double doubleTime => _syncTime + (UnityEngine.Time.realtimeSinceStartup - _syncStartup) + offset;
    public int time => (int)Math.Floor(doubleTime);
}

public class DateTimeFormatter
{
    public static DateTimeFormatter ClockHour { get; } = new DateTimeFormatter(true);
    public static DateTimeFormatter ClockMinute { get; } = new DateTimeFormatter(false);

    readonly bool _hours;

    DateTimeFormatter(bool hours)
    {
        _hours = hours;
    }

    /// <summary>"mm:ss" (minutes may pass 59) or "hh:mm:ss"; a negative span reads as zero.</summary>
    public string GetFormatString(int seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        int m = seconds / 60;
        int s = seconds % 60;
        return _hours ? string.Format("{0:00}:{1:00}:{2:00}", m / 60, m % 60, s) : string.Format("{0:00}:{1:00}", m, s);
    }
}

public class FileUtils
{
    /// <summary>
    /// Loads a prefab placeholder under Resources/: a text file naming one component type a line. Gives the
    /// transform of an inactive GameObject (as an asset) holding those components, as T.
    /// </summary>
    public T LoadFromFile<T>(string path) where T : class
    {
        string text = Resources.Load<TextAsset>(Path.ChangeExtension(path, null)).text;
        var go = new GameObject(Path.GetFileNameWithoutExtension(path));
        go.SetActive(false);
        var add = typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes);
        foreach (string line in text.Split('\n'))
        {
            string name = line.Trim();
            if (name.Length == 0)
            {
                continue;
            }
            Type type = null;
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = type ?? a.GetType(name);
            }
            add.MakeGenericMethod(type).Invoke(go, null);
        }
        return go.transform as T;
    }
}

// TimerManager: hands on to FairyGUI Timers
public class TimerManager
{
    readonly Dictionary<Action<object>, FairyGUI.TimerCallback> _ticks = new Dictionary<Action<object>, FairyGUI.TimerCallback>();

    public void Add(float interval, int repeat, Action<object> callback)
    {
        FairyGUI.TimerCallback tick;
        if (!_ticks.TryGetValue(callback, out tick))
        {
            tick = p => callback(p);
            _ticks[callback] = tick;
        }
        FairyGUI.Timers.inst.Add(interval, repeat, tick);
    }

    public void Remove(Action<object> callback)
    {
        FairyGUI.TimerCallback tick;
        if (!_ticks.TryGetValue(callback, out tick))
        {
            return;
        }
        _ticks.Remove(callback);
        FairyGUI.Timers.inst.Remove(tick);
    }
}

// UserBaseDataHandler, GameBaseUserData: a user id kept in user defaults
public class GameBaseUserData
{
    public string userId { get; set; }
}

public class UserBaseDataHandler : DataHandler<UserBaseDataHandler>
{
    const string UserIdKey = "userId";

    public GameBaseUserData GameBaseUserData { get; private set; }

    protected override void OnInit()
    {
        string id = Common.StringFromUserDefaults(UserIdKey);
        if (string.IsNullOrEmpty(id))
        {
            id = Guid.NewGuid().ToString("N");
            Common.SetStringToUserDefaults(id, UserIdKey);
        }
        GameBaseUserData = new GameBaseUserData { userId = id };
    }
}

// ExtendList<T>: a List whose ToArray is a property (a copy to loop over while the list changes)
public class ExtendList<T> : List<T>
{
    public new T[] ToArray => base.ToArray();
}

public class CircleArea
{
    public float r { get; set; }
    public Vector2 o { get; set; }
}

// HashCode: edge codes (0 = none)
public static class HashCode
{
    public const int Left = 1;
    public const int Right = 2;
    public const int Top = 3;
    public const int Bottom = 4;
}

// Lowercase: words in graph names that pick a collider shape
public static class Lowercase
{
    public const string Circle = "circle";
    public const string Polygon = "polygon";
}
