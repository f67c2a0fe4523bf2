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
namespace RateUI
{
// ==== RateAdapterNode
public class RateAdapterNode : GObject
{
    public RateInnerNode mainNode { get; set; }
}

// ==== RateInnerNode
public class RateInnerNode : GObject
{
    public Controller status { get; set; }
    public GObject rateBtn { get; set; }
}

// ==== RateMainNode
public class RateMainNode : GObject
{
    public RateAdapterNode adapterNode { get; set; }
}

}
