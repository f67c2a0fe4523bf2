using System;
using System.Collections.Generic;
using System.Reflection;
using FairyGUI;
using FairyGUI.Utils;
using Spine;
using Spine.Unity;
using DG.Tweening;
using ClockStone;
using UnityEngine.Purchasing;
namespace UnityEngine
{
// ==== Application
public static class Application
{
    public static string version { get; set; }
    public static void OpenURL(string url) { throw new System.NotImplementedException(); }
}

// ==== AudioClip
public class AudioClip
{
    public float length { get; set; }
}

// ==== AudioListener
public class AudioListener
{

}

// ==== CircleCollider2D
public class CircleCollider2D : Collider2D
{
    public float radius { get; set; }
}

// ==== Collider2D
public class Collider2D : Object
{
    public bool isTrigger { get; set; }
    public GameObject gameObject { get; set; }
    public int GetContacts(ContactPoint2D[] contacts) { throw new System.NotImplementedException(); }
    public Vector2 offset { get; set; }
}

// ==== Collision2D
public class Collision2D
{
    public Collider2D collider { get; set; }
    public ContactPoint2D[] contacts { get; set; }
    public GameObject gameObject { get; set; }
}

// ==== ContactPoint2D
public struct ContactPoint2D
{
    public Vector2 point { get; set; }
}

// ==== Debug
public static class Debug
{
    public static void Log(object message) { throw new System.NotImplementedException(); }
    public static void LogWarning(object message) { throw new System.NotImplementedException(); }
}

// ==== ForceMode2D
public enum ForceMode2D { Impulse }

// ==== GameObject
public class GameObject : Object
{
    public static void DontDestroyOnLoad(Object target) { throw new System.NotImplementedException(); }
    public HideFlags hideFlags { get; set; }
    public T AddComponent<T>() { throw new System.NotImplementedException(); }
    public T GetComponent<T>() { throw new System.NotImplementedException(); }
    public Transform transform { get; set; }
    public void SetActive(bool value) { throw new System.NotImplementedException(); }
}

// ==== HideFlags
public enum HideFlags { HideInHierarchy }

// ==== Mathf
public static class Mathf
{
    public static float Epsilon;
    public static float PI;
    public static float Abs(float f) { throw new System.NotImplementedException(); }
    public static float Ceil(float f) { throw new System.NotImplementedException(); }
    public static float Cos(float f) { throw new System.NotImplementedException(); }
    public static float Max(float a, float b) { throw new System.NotImplementedException(); }
    public static float Sin(float f) { throw new System.NotImplementedException(); }
}

// ==== MonoBehaviour
public class MonoBehaviour : Object
{

}

// ==== Object
public class Object
{
    public static implicit operator bool(Object exists) { throw new System.NotImplementedException(); }
    public static T Instantiate<T>(T original) { throw new System.NotImplementedException(); }
    public static void DestroyImmediate(Object obj) { throw new System.NotImplementedException(); }
}

// ==== ParticleSystem
public class ParticleSystem
{

}

// ==== PolygonCollider2D
public class PolygonCollider2D : Collider2D
{
    public void SetPath(int index, Vector2[] points) { throw new System.NotImplementedException(); }
}

// ==== Rect
public struct Rect
{
    public bool Contains(Vector2 point) { throw new System.NotImplementedException(); }
    public bool Overlaps(Rect other) { throw new System.NotImplementedException(); }
    public float xMax { get; set; }
    public float xMin { get; set; }
    public float yMax { get; set; }
    public float yMin { get; set; }
    public Vector2 position { get; set; }
    public Vector2 size { get; set; }
}

// ==== Rigidbody2D
public class Rigidbody2D : Object
{
    public bool freezeRotation { get; set; }
    public bool useAutoMass { get; set; }
    public float angularDrag { get; set; }
    public float angularVelocity { get; set; }
    public float drag { get; set; }
    public float gravityScale { get; set; }
    public float mass { get; set; }
    public RigidbodySleepMode2D sleepMode { get; set; }
    public RigidbodyType2D bodyType { get; set; }
    public Vector2 centerOfMass { get; set; }
    public Vector2 velocity { get; set; }
    public void AddForce(Vector2 force, ForceMode2D mode) { throw new System.NotImplementedException(); }
}

// ==== RigidbodySleepMode2D
public enum RigidbodySleepMode2D { NeverSleep }

// ==== RigidbodyType2D
public enum RigidbodyType2D { Static }

// ==== Time
public static class Time
{
    public static float deltaTime { get; set; }
}

// ==== TrailRenderer
public class TrailRenderer
{

}

// ==== Transform
public class Transform
{
    public GameObject gameObject { get; set; }
    public Vector3 position { get; set; }
    public void Translate(Vector3 translation) { throw new System.NotImplementedException(); }
}

// ==== Vector2
public struct Vector2
{
    public Vector2(float x, float y) { }
    public static implicit operator Vector2(Vector3 v) { throw new System.NotImplementedException(); }
    public static implicit operator Vector3(Vector2 v) { throw new System.NotImplementedException(); }
    public static Vector2 one { get; set; }
    public static Vector2 operator *(float d, Vector2 a) { throw new System.NotImplementedException(); }
    public static Vector2 operator *(Vector2 a, float d) { throw new System.NotImplementedException(); }
    public static Vector2 operator +(Vector2 a, Vector2 b) { throw new System.NotImplementedException(); }
    public static Vector2 operator -(Vector2 a, Vector2 b) { throw new System.NotImplementedException(); }
    public static Vector2 operator /(Vector2 a, float d) { throw new System.NotImplementedException(); }
    public static Vector2 zero { get; set; }
    public float sqrMagnitude { get; set; }
    public float x { get; set; }
    public float y { get; set; }
}

// ==== Vector3
public struct Vector3
{
    public Vector3(float x, float y) { }
    public Vector3(float x, float y, float z) { }
    public static Vector3 operator *(Vector3 a, float d) { throw new System.NotImplementedException(); }
    public static Vector3 operator /(Vector3 a, float d) { throw new System.NotImplementedException(); }
    public static Vector3 zero { get; set; }
    public float x { get; set; }
    public float y { get; set; }
    public float z { get; set; }
}

}
