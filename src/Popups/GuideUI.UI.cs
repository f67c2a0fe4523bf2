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
namespace GuideUI
{
// ==== GestureEffectNode
public class GestureEffectNode : GObject
{
    public Controller aniStatus { get; set; }
    public Transition ani { get; set; }
}

// ==== GesturesMainNode
public class GesturesMainNode : GObject
{
    public Controller aniStatus { get; set; }
    public GestureEffectNode effectNode { get; set; }
    public Transition ani { get; set; }
}

// ==== GuideNodeLayer
public class GuideNodeLayer : GObject
{
    public GestureEffectNode gestureEffectNode { get; set; }
}

}
