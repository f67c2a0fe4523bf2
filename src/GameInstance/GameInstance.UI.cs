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
using CommonUI;
using UnityEngine.Purchasing;
using Google.Protobuf.Reflection;
namespace EducationUI
{
// ==== CountNode
public class CountNode : GObject
{
    public GTextField countLabel { get; set; }
}

// ==== DropAniNode
public class DropAniNode : GObject
{
    public Transition playAni { get; set; }
}

// ==== GameInstance2AdapterNode
public class GameInstance2AdapterNode : GObject
{
    public GComponent moveNode { get; set; }
    public GObject ruleNode { get; set; }
    public GTextField scoreLabel { get; set; }
    public GTextField timeLabel { get; set; }
    public TimeBar timeBar { get; set; }
}

// ==== GameInstance2MainNode
public class GameInstance2MainNode : GObject
{
    public GameInstance2AdapterNode adapterNode { get; set; }
}

// ==== GameInstance3AdapterNode
public class GameInstance3AdapterNode : GObject
{
    public CountNode scoreNode { get; set; }
    public GComponent moveNode { get; set; }
    public GObject ruleNode { get; set; }
    public GTextField timeOutLabel1 { get; set; }
    public GTextField timeOutLabel2 { get; set; }
    public StatusNode comboNode { get; set; }
    public TimeNode timeNode { get; set; }
    public Transition comboAni { get; set; }
    public Transition startAni { get; set; }
    public Transition timeOutAni { get; set; }
}

// ==== SheepInstanceNode1
public class SheepInstanceNode1 : GObject
{

}

// ==== StatusNode
public class StatusNode : GObject
{
    public Controller status { get; set; }
}

// ==== TempNode
public class TempNode : GObject
{
    public static TempNode CreateInstance() { throw new System.NotImplementedException(); }
}

// ==== TimeBar
public class TimeBar : GObject
{
    public float value { get; set; }
    public GTextField titleLabel { get; set; }
}

// ==== TimeNode
public class TimeNode : GObject
{
    public GTextField timeLabel { get; set; }
    public Transition dropAni { get; set; }
    public Transition upAni { get; set; }
}

// ==== UpAniNode
public class UpAniNode : GObject
{
    public Transition playAni { get; set; }
}

}
