// Converters and extension helpers over config values (Dictionary/List/long/double/bool/string), numbers and vectors.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

public static class ObjectConvert
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    /// <summary>Null, or a Unity object that was destroyed.</summary>
    public static bool isNull(this object o)
    {
        // o == null only compares the reference, so a destroyed Unity object passes it. Unity's
        // bool conversion of the object catches that case.
        return o == null || (o is UnityEngine.Object u && !u);
    }

    internal static double toDouble(object o)
    {
        // Every input maps to a double and nothing here returns an error value. Null and unknown
        // types give 0, and bools give 1 or 0.
        switch (o)
        {
            case null:
                return 0;
            case bool b:
                return b ? 1 : 0;
            case string s:
                double d;
                // Parsing uses the invariant culture with the float style, so "1e3" gives 1000,
                // while "1,000" or text fails and gives 0.
                return double.TryParse(s, NumberStyles.Float, Inv, out d) ? d : 0;
            case IConvertible c:
                // This covers the long and double values produced by jsonDecode, as well as ints
                // and floats.
                return c.ToDouble(Inv);
            default:
                return 0;
        }
    }

    public static float toFloat(object o)
    {
        return (float)toDouble(o);
    }

    /// <summary>Whole part (truncated toward zero).</summary>
    public static int toInt(object o)
    {
        // For example, 2.9 gives 2 and -2.9 gives -2.
        return (int)toDouble(o);
    }

    internal static bool toBool(object o)
    {
        // Any nonzero number is true. "0", "abc" and null are all false.
        return toDouble(o) != 0;
    }

    public static string toString(object o)
    {
        // Invariant formatting keeps 1.5 as "1.5" on machines whose culture uses a comma.
        return o == null ? null : Convert.ToString(o, Inv);
    }

    /// <summary>The Vector2 a unit's config holds.</summary>
    public static Vector2 toVector2(object o)
    {
        return (Vector2)o;
    }

    /// <summary>JSON text into Dictionary&lt;string,object&gt; / List&lt;object&gt; / long / double / bool / string / null.</summary>
    public static object jsonDecode(string json)
    {
        using (var doc = JsonDocument.Parse(json))
        {
            // fromJson copies everything into plain objects and strings, so the result remains
            // valid after the document is disposed.
            return fromJson(doc.RootElement);
        }
    }

    static object fromJson(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                var d = new Dictionary<string, object>();
                foreach (var p in e.EnumerateObject())
                {
                    // If a key appears twice, the later value wins.
                    d[p.Name] = fromJson(p.Value);
                }
                return d;
            case JsonValueKind.Array:
                var l = new List<object>();
                foreach (var x in e.EnumerateArray())
                {
                    l.Add(fromJson(x));
                }
                return l;
            case JsonValueKind.String:
                return e.GetString();
            case JsonValueKind.Number:
                long n;
                // Integral numbers that fit in a long stay long, for example "3" gives 3L. "3.0"
                // or "1e2" give doubles.
                return e.TryGetInt64(out n) ? n : (object)e.GetDouble();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                return null;
        }
    }

    public static string jsonEncode(object o)
    {
        return JsonSerializer.Serialize(o);
    }
}

// DictionaryConvert: a missing key or null dictionary gives the default
public static class DictionaryConvert
{
    static object get(Dictionary<string, object> dict, string key)
    {
        object v;
        // The null key guard matters because Dictionary.TryGetValue throws on a null key.
        return dict != null && key != null && dict.TryGetValue(key, out v) ? v : null;
    }

    public static bool isEmpty(Dictionary<string, object> dict)
    {
        return dict == null || dict.Count == 0;
    }

    public static bool boolValue(this Dictionary<string, object> dict, string key)
    {
        return ObjectConvert.toBool(get(dict, key));
    }

    public static double doubleValue(this Dictionary<string, object> dict, string key)
    {
        return ObjectConvert.toDouble(get(dict, key));
    }

    public static float floatValue(this Dictionary<string, object> dict, string key)
    {
        return ObjectConvert.toFloat(get(dict, key));
    }

    public static string stringValue(this Dictionary<string, object> dict, string key)
    {
        return ObjectConvert.toString(get(dict, key));
    }

    public static int intValue(this Dictionary<string, object> dict, string key, int defaultValue = 0)
    {
        object v = get(dict, key);
        // Only intValue takes a default. A missing key, or a key whose value is null, gives
        // defaultValue, while a present "0" gives 0.
        return v == null ? defaultValue : ObjectConvert.toInt(v);
    }

    public static Dictionary<string, object> dictionaryValue(this Dictionary<string, object> dict, string key)
    {
        // A value of any other type gives null, just like a missing key.
        return get(dict, key) as Dictionary<string, object>;
    }

    public static TValue objectValue<TKey, TValue>(Dictionary<TKey, TValue> dict, TKey key, TValue defaultValue)
    {
        TValue v;
        return dict != null && key != null && dict.TryGetValue(key, out v) ? v : defaultValue;
    }
}

// ListConvert: an index out of range gives the default
public static class ListConvert
{
    public static int intValue(this List<object> list, int index)
    {
        return list != null && index >= 0 && index < list.Count ? ObjectConvert.toInt(list[index]) : 0;
    }

    public static T objectValue<T>(this List<T> list, int index)
    {
        // An index out of range, or a null list, gives default(T), which is null or 0.
        return list != null && index >= 0 && index < list.Count ? list[index] : default(T);
    }

    public static List<T> copy<T>(List<T> list)
    {
        // This is a shallow copy: the new list holds the same element references.
        return list == null ? null : new List<T>(list);
    }
}

public static class IntConvert
{
    static readonly System.Random Rnd = new System.Random();

    public static bool isNotFound(int index)
    {
        return index < 0;
    }

    public static float toRadian(int angle)
    {
        return FloatConvert.toRadian(angle);
    }

    /// <summary>A random index in [0, count), 0 for a count of 0.</summary>
    public static int toCCRandomIndex(int count)
    {
        // Random.Next(0) returns 0. A negative count throws.
        return Rnd.Next(count);
    }

    internal static double random01()
    {
        return Rnd.NextDouble();
    }
}

// FloatConvert: 1 point = 0.01 world units (toMP)
public static class FloatConvert
{
    public const float PointsPerMeter = 100f;

    public static bool isAbsZero(float v)
    {
        // isAbsZero tests exact equality, while isZero below accepts anything within 1e-6 of zero.
        return v == 0f;
    }

    public static bool isZero(float v)
    {
        return Math.Abs(v) < 1e-6f;
    }

    public static float toAngle(float radian)
    {
        return radian * 180f / Mathf.PI;
    }

    public static float toRadian(float angle)
    {
        return angle * Mathf.PI / 180f;
    }

    /// <summary>A random value in [0, range).</summary>
    public static float toCCRandom01(float range)
    {
        return (float)IntConvert.random01() * range;
    }

    public static float toMP(float v)
    {
        // For example, 250 points give 2.5 world units.
        return v / PointsPerMeter;
    }

    public static Vector2 toV2(float radian)
    {
        // Gives the unit vector for an angle: 0 gives (1, 0) and π/2 gives about (0, 1).
        return new Vector2((float)Math.Cos(radian), (float)Math.Sin(radian));
    }

    public static Vector3 toV3(float radian)
    {
        return new Vector3((float)Math.Cos(radian), (float)Math.Sin(radian), 0f);
    }
}

public static class Vector2Convert
{
    /// <summary>Direction from one point to another, in radians.</summary>
    public static float radian(Vector2 from, Vector2 to)
    {
        // The result lies in (-π, π]. For example, from (0, 0) to (0, 5) gives π/2.
        return (float)Math.Atan2(to.y - from.y, to.x - from.x);
    }

    public static Vector2 toMP(Vector2 v)
    {
        return new Vector2(FloatConvert.toMP(v.x), FloatConvert.toMP(v.y));
    }
}

public static class Vector3Convert
{
    /// <summary>Signed angle (radians) from the vector (x, y) to target - origin.</summary>
    public static float radian(Vector3 origin, float x, float y, Vector3 target)
    {
        float tx = target.x - origin.x;
        float ty = target.y - origin.y;
        // This is atan2 of the cross and dot products. The vector (1, 0) against target - origin =
        // (0, 1) gives π/2, and counterclockwise angles are positive. z is ignored.
        return (float)Math.Atan2(x * ty - y * tx, x * tx + y * ty);
    }
}

public static class DoubleExtension
{
    static readonly string[] Units = { "", "K", "M", "B", "T" };

    /// <summary>Money for labels: steps of 1000 (K, M, B, T), two decimals cut (not rounded), no trailing zeros: 1234 -> "1.23K".</summary>
    public static string toMPString(this double value)
    {
        double v = Math.Abs(value);
        int u = 0;
        // Division stops at "T", so 1e15 prints as "1000T".
        while (v >= 1000 && u < Units.Length - 1)
        {
            v /= 1000;
            u++;
        }
        // The 1e-6 nudge keeps a value such as 0.29, whose product with 100 lands just below 29 in
        // binary, from flooring to 0.28. Cutting rather than rounding means 999999 prints as
        // "999.99K", not "1M".
        v = Math.Floor(v * 100 + 1e-6) / 100;
        // The sign is added back after formatting the absolute value, so -2500 gives "-2.5K".
        return (value < 0 ? "-" : "") + v.ToString("0.##", CultureInfo.InvariantCulture) + Units[u];
    }
}

public static class GameObjectSetter
{
    public static void setPosition(this GameObject go, Vector3 position)
    {
        // transform.position is world space, so the object moves regardless of its parent.
        go.transform.position = position;
    }
}
