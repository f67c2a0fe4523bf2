using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using FairyGUI.Utils;
using Spine;
using Spine.Unity;
using DG.Tweening;
using ClockStone;
using UnityEngine.Purchasing;
namespace FairyGUI
{
// ==== ContextCallback
public delegate void ContextCallback(EventContext context);

// ==== Controller
public class Controller
{
    public EventListener onChanged { get; set; }
    public int selectedIndex { get; set; }
    public string selectedPage { get; set; }
}

// ==== DisplayObject
public class DisplayObject
{
    public float y { get; set; }
    public GameObject gameObject { get; set; }
    public Vector2 xy { get; set; }
}

// ==== EventContext
public class EventContext
{
    public InputEvent inputEvent { get; set; }
}

// ==== EventListener
public class EventListener
{
    public void Add(ContextCallback callback) { throw new System.NotImplementedException(); }
    public void Add(NoArgCallback callback) { throw new System.NotImplementedException(); }
    public void Remove(ContextCallback callback) { throw new System.NotImplementedException(); }
    public void Remove(NoArgCallback callback) { throw new System.NotImplementedException(); }
}


// ==== GButton
public class GButton : GComponent
{

}

// ==== GComponent
public class GComponent : GObject
{
    public Controller GetController(string name) { throw new System.NotImplementedException(); }
    public Controller GetControllerAt(int index) { throw new System.NotImplementedException(); }
    public GObject AddChild(GObject child) { throw new System.NotImplementedException(); }
    public GObject GetChild(string name) { throw new System.NotImplementedException(); }
    public GObject GetChildAt(int index) { throw new System.NotImplementedException(); }
    public GObject RemoveChild(GObject child) { throw new System.NotImplementedException(); }
    public GObject[] GetChildren() { throw new System.NotImplementedException(); }
    public Transition GetTransitionAt(int index) { throw new System.NotImplementedException(); }
    public virtual void ConstructFromResource() { throw new System.NotImplementedException(); }
    public virtual void ConstructFromXML(XML xml) { throw new System.NotImplementedException(); }
    public void InvalidateBatchingState() { throw new System.NotImplementedException(); }
}

// ==== GGraph
public class GGraph : GObject
{

}

// ==== GMovieClip
public class GMovieClip : GObject
{
    public bool playing { get; set; }
    public EventListener onPlayEnd { get; set; }
    public int frame { get; set; }
    public void SetPlaySettings(int start, int end, int times, int endAt) { throw new System.NotImplementedException(); }
}

// ==== GObject
public class GObject
{
    public bool isDisposed { get; set; }
    public bool touchable { get; set; }
    public bool visible { get; set; }
    public DisplayObject displayObject { get; set; }
    public EventListener onClick { get; set; }
    public float actualHeight { get; set; }
    public float actualWidth { get; set; }
    public float alpha { get; set; }
    public float height { get; set; }
    public float rotation { get; set; }
    public float scaleX { get; set; }
    public float scaleY { get; set; }
    public float width { get; set; }
    public float x { get; set; }
    public float y { get; set; }
    public GComponent asCom { get; set; }
    public GComponent parent { get; set; }
    public string name { get; set; }
    public Vector2 GlobalToLocal(Vector2 pt) { throw new System.NotImplementedException(); }
    public Vector2 size { get; set; }
    public Vector2 xy { get; set; }
    public virtual void Dispose() { throw new System.NotImplementedException(); }
    public void RemoveFromParent() { throw new System.NotImplementedException(); }
}

// ==== GTextField
public class GTextField : GObject
{
    public string text { get; set; }
}

// ==== InputEvent
public class InputEvent
{
    public float x { get; set; }
    public float y { get; set; }
}

// ==== NoArgCallback
public delegate void NoArgCallback();

// ==== Stage
public class Stage
{
    public static Stage inst { get; set; }
    public float soundVolume { get; set; }
}

// ==== SwipeGesture
public class SwipeGesture
{
    public SwipeGesture(GObject host) { }
    public EventListener onBegin { get; set; }
    public EventListener onEnd { get; set; }
    public EventListener onMove { get; set; }
    public GObject host { get; set; }
    public void Enable(bool value) { throw new System.NotImplementedException(); }
}

// ==== Timers
public class Timers
{
    public static Timers inst { get; set; }
    public void Add(float interval, int repeat, TimerTick callback) { throw new System.NotImplementedException(); }
    public void AddUpdate(TimerTick callback) { throw new System.NotImplementedException(); }
    public void Remove(TimerTick callback) { throw new System.NotImplementedException(); }
}

// ==== TimerTick
public delegate void TimerTick(object param);

// ==== Transition
public class Transition
{
    public void Play() { throw new System.NotImplementedException(); }
    public void Play(int times) { throw new System.NotImplementedException(); }
    public void Play(int times, float delay, NoArgCallback onComplete) { throw new System.NotImplementedException(); }
    public void SetHook(string label, NoArgCallback callback) { throw new System.NotImplementedException(); }
    public void Stop() { throw new System.NotImplementedException(); }
}

// ==== UIPackage
public static class UIPackage
{
    public static GObject CreateObject(string pkgName, string resName) { throw new System.NotImplementedException(); }
}

}
