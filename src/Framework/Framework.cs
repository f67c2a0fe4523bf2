using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using Spine;
using Spine.Unity;
using DG.Tweening;
using ClockStone;
using EducationUI;
using CommonUI;
using UnityEngine.Purchasing;
using Google.Protobuf.Reflection;
// ==== CircleArea
public class CircleArea
{
    public float r { get; set; }
    public Vector2 o { get; set; }
}

// ==== Common
public static class Common
{
    public static bool BoolFromUserDefaults(string key) { throw new System.NotImplementedException(); }
    public static bool getCustomSwitch(string key) { throw new System.NotImplementedException(); }
    public static bool IsChineseLanguage() { throw new System.NotImplementedException(); }
    public static object getCustomValue(string key, float defaultValue) { throw new System.NotImplementedException(); }
    public static string LocalizedStringForKey(this string key, bool flag = false) { throw new System.NotImplementedException(); }
    public static void PropertyTestLog(string message) { throw new System.NotImplementedException(); }
    public static void SetBoolToUserDefaults(bool value, string key) { throw new System.NotImplementedException(); }
    public static void setCustomSwitch(bool value, string key) { throw new System.NotImplementedException(); }
    public static void setCustomValue(float value, string key) { throw new System.NotImplementedException(); }
    public static void SetIntegerToUserDefaults(int value, string key) { throw new System.NotImplementedException(); }
    public static void SetStringToUserDefaults(string value, string key) { throw new System.NotImplementedException(); }
}

// ==== CommonConfig
public static class CommonConfig
{
    public static bool IsDev() { throw new System.NotImplementedException(); }
    public static string GetReviewUrl() { throw new System.NotImplementedException(); }
}

// ==== CommonDefine
public static class CommonDefine
{
    public static string TimeSavingSuccessSFX;
}

// ==== ConfigHandler<T>
public class ConfigHandler<T>
{
    public static T Instance { get; set; }
}

// ==== DataHandler<T>
public class DataHandler<T>
{
    public static T Instance { get; set; }
}

// ==== DateTimeFormatter
public class DateTimeFormatter
{
    public static DateTimeFormatter ClockHour { get; set; }
    public static DateTimeFormatter ClockMinute { get; set; }
    public string GetFormatString(int seconds) { throw new System.NotImplementedException(); }
}

// ==== DictionaryConvert
public static class DictionaryConvert
{
    public static bool boolValue(this Dictionary<string, object> dict, string key) { throw new System.NotImplementedException(); }
    public static bool isEmpty(Dictionary<string, object> dict) { throw new System.NotImplementedException(); }
    public static Dictionary<string, object> dictionaryValue(this Dictionary<string, object> dict, string key) { throw new System.NotImplementedException(); }
    public static double doubleValue(this Dictionary<string, object> dict, string key) { throw new System.NotImplementedException(); }
    public static float floatValue(this Dictionary<string, object> dict, string key) { throw new System.NotImplementedException(); }
    public static int intValue(this Dictionary<string, object> dict, string key) { throw new System.NotImplementedException(); }
    public static int intValue(this Dictionary<string, object> dict, string key, int defaultValue) { throw new System.NotImplementedException(); }
    public static string stringValue(this Dictionary<string, object> dict, string key) { throw new System.NotImplementedException(); }
    public static TValue objectValue<TKey, TValue>(Dictionary<TKey, TValue> dict, TKey key, TValue defaultValue) { throw new System.NotImplementedException(); }
}

// ==== DoubleExtension
public static class DoubleExtension
{
    public static string toMPString(this double value) { throw new System.NotImplementedException(); }
}

// ==== ExtendList<T>
public class ExtendList<T>
{
    public bool Contains(T item) { throw new System.NotImplementedException(); }
    public int Count { get; set; }
    public int FindIndex(Predicate<T> match) { throw new System.NotImplementedException(); }
    public int IndexOf(T item) { throw new System.NotImplementedException(); }
    public T this[int index] { get { throw new System.NotImplementedException(); } set { throw new System.NotImplementedException(); } }
    public T[] ToArray { get; set; }
    public void Add(T item) { throw new System.NotImplementedException(); }
    public void Clear() { throw new System.NotImplementedException(); }
    public void RemoveAt(int index) { throw new System.NotImplementedException(); }
}

// ==== FC
public static class FC
{
    public static float PI;
}

// ==== FileUtils
public class FileUtils
{
    public T LoadFromFile<T>(string path) { throw new System.NotImplementedException(); }
}

// ==== FloatConvert
public static class FloatConvert
{
    public static bool isAbsZero(float v) { throw new System.NotImplementedException(); }
    public static bool isZero(float v) { throw new System.NotImplementedException(); }
    public static float toAngle(float radian) { throw new System.NotImplementedException(); }
    public static float toCCRandom01(float range) { throw new System.NotImplementedException(); }
    public static float toMP(float v) { throw new System.NotImplementedException(); }
    public static float toRadian(float angle) { throw new System.NotImplementedException(); }
    public static Vector2 toV2(float radian) { throw new System.NotImplementedException(); }
    public static Vector3 toV3(float radian) { throw new System.NotImplementedException(); }
}

// ==== GameBaseUserData
public class GameBaseUserData
{
    public string userId { get; set; }
}

// ==== GameObjectSetter
public static class GameObjectSetter
{
    public static void setPosition(this GameObject go, Vector3 position) { throw new System.NotImplementedException(); }
}

// ==== HashCode
public static class HashCode
{
    public static int Bottom;
    public static int Left;
    public static int Right;
    public static int Top;
}

// ==== IntConvert
public static class IntConvert
{
    public static bool isNotFound(int index) { throw new System.NotImplementedException(); }
    public static float toRadian(int angle) { throw new System.NotImplementedException(); }
    public static int toCCRandomIndex(int count) { throw new System.NotImplementedException(); }
}

// ==== ListConvert
public static class ListConvert
{
    public static int intValue(this List<object> list, int index) { throw new System.NotImplementedException(); }
    public static List<T> copy<T>(List<T> list) { throw new System.NotImplementedException(); }
    public static T objectValue<T>(this List<T> list, int index) { throw new System.NotImplementedException(); }
}

// ==== Lowercase
public static class Lowercase
{
    public static string Circle;
    public static string Polygon;
}

// ==== Mathd
public static class Mathd
{
    public static double Pow(double x, double y) { throw new System.NotImplementedException(); }
}

// ==== NTPManger
public class NTPManger
{
    public static NTPManger Instance { get; set; }
    public double doubleTime { get; set; }
    public int time { get; set; }
}

// ==== ObjectConvert
public static class ObjectConvert
{
    public static bool isNull(this object o) { throw new System.NotImplementedException(); }
    public static float toFloat(object o) { throw new System.NotImplementedException(); }
    public static int toInt(object o) { throw new System.NotImplementedException(); }
    public static string toString(object o) { throw new System.NotImplementedException(); }
    public static Vector2 toVector2(object o) { throw new System.NotImplementedException(); }
}

// ==== SingletonData<T>
public class SingletonData<T>
{
    public static T Instance { get; set; }
    protected virtual void OnInit() { throw new System.NotImplementedException(); }
}

// ==== TimerManager
public class TimerManager
{
    public void Add(float interval, int repeat, Action<object> callback) { throw new System.NotImplementedException(); }
    public void Remove(Action<object> callback) { throw new System.NotImplementedException(); }
}

// ==== UserBaseDataHandler
public class UserBaseDataHandler
{
    public GameBaseUserData GameBaseUserData { get; set; }
}

// ==== Vector2Convert
public static class Vector2Convert
{
    public static float radian(Vector2 from, Vector2 to) { throw new System.NotImplementedException(); }
    public static Vector2 toMP(Vector2 v) { throw new System.NotImplementedException(); }
}

// ==== Vector3Convert
public static class Vector3Convert
{
    public static float radian(Vector3 origin, float x, float y, Vector3 target) { throw new System.NotImplementedException(); }
}

