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
// ==== AddGoldWindow
public class AddGoldWindow : PopupWindowBase
{
    public AddGoldWindow() { }
}

// ==== BaseUISource
public class BaseUISource
{
    public BaseUISource(bool flag, string[] packages) { }
    public void RemovePackage() { throw new System.NotImplementedException(); }
}

// ==== PopupManager
public class PopupManager
{
    public void ReloadEducationScene(string sceneKey) { throw new System.NotImplementedException(); }
    public void ShowWindow(PopupWindowBase window) { throw new System.NotImplementedException(); }
}

// ==== PopupWindow<T>
public class PopupWindow<T> : PopupWindowBase
{
    public PopupWindow() { }
    public bool isDisposed { get; set; }
    public EducationNode educationNode { get; set; }
    public string PackageName { get; set; }
    public string ResourceName { get; set; }
    public T mainNode { get; set; }
    public virtual void CloseBtnEvent() { throw new System.NotImplementedException(); }
    public virtual void CloseWindowDoEvent(OnRemovedFromStageEvent removedFromStageEvent = null) { throw new System.NotImplementedException(); }
    public virtual void Dispose() { throw new System.NotImplementedException(); }
    protected virtual void OnInit() { throw new System.NotImplementedException(); }
    public void AddUISource(BaseUISource source) { throw new System.NotImplementedException(); }
    public void CloseAndDispose() { throw new System.NotImplementedException(); }
}

// ==== PopupWindowBase
public abstract class PopupWindowBase
{

}

// ==== SpeedupWindow
public class SpeedupWindow : PopupWindowBase
{
    public SpeedupWindow() { }
}

// ==== SwitchConfirmWindow
public class SwitchConfirmWindow : PopupWindowBase
{
    public SwitchConfirmWindow() { }
}

