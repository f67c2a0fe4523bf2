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
namespace RebirthUI
{
// ==== RebirthAdapterNode
public class RebirthAdapterNode : GObject
{
    public RebirthInnerNode mainNode { get; set; }
}

// ==== RebirthInnerNode
public class RebirthInnerNode : GObject
{
    public GObject tripleBtn { get; set; }
    public GTextField deseLabel { get; set; }
}

// ==== RebirthMainNode
public class RebirthMainNode : GObject
{
    public RebirthAdapterNode adapterNode { get; set; }
}

}
