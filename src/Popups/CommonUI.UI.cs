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
using UnityEngine.Purchasing;
using Google.Protobuf.Reflection;
namespace CommonUI
{
// ==== AlertAdapterNode
public class AlertAdapterNode : GObject
{
    public AlertContentNode contentNode { get; set; }
}

// ==== AlertCancelButton
public class AlertCancelButton : GObject
{

}

// ==== AlertConfirmButton
public class AlertConfirmButton : GObject
{
    public Controller status { get; set; }
    public string title { get; set; }
}

// ==== AlertContentNode
public class AlertContentNode : GObject
{
    public AlertCancelButton cancelButton { get; set; }
    public AlertConfirmButton confirmButton { get; set; }
    public Controller status { get; set; }
    public GObject closeButton { get; set; }
    public GTextField background { get; set; }
    public GTextField contentLabel { get; set; }
}

// ==== AlertNode
public class AlertNode : GObject
{
    public AlertAdapterNode adapterNode { get; set; }
}

}
