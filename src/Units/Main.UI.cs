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
// ==== AdGoldBtn
public class AdGoldBtn : GObject
{

}

// ==== AdPropNode
public class AdPropNode : GComponent
{
    public Controller status { get; set; }
    public GObject iconNode { get; set; }
    public GTextField timeLabel { get; set; }
    public GTextField titleLabel1 { get; set; }
    public GTextField titleLabel2 { get; set; }
}

// ==== AdPropNode1
public class AdPropNode1 : GObject
{
    public BarNode barNode { get; set; }
    public Controller status { get; set; }
    public GTextField timeLabel { get; set; }
}

// ==== AdPropNode2
public class AdPropNode2 : GObject
{
    public Controller status { get; set; }
    public GTextField timeLabel2 { get; set; }
}

// ==== BarNode
public class BarNode
{
    public float value { get; set; }
}

// ==== BuoyAni
public class BuoyAni
{
    public bool invalidateBatchingEveryFrame { get; set; }
}

// ==== BuoyNode
public class BuoyNode : GComponent
{
    public static BuoyNode CreateInstance() { throw new System.NotImplementedException(); }
    public BuoyAni ani { get; set; }
    public ImageLoader imageNode { get; set; }
}

// ==== EducationNode
public class EducationNode : GComponent
{
    public static EducationNode Instance { get; set; }
    public EducationData mainData { get; set; }
    public FishNode popFishNode(FishUIData uiData) { throw new System.NotImplementedException(); }
    public GameObject touchObject { get; set; }
    public GameObject trailParticleObject { get; set; }
    public GComponent worldNode { get; set; }
    public GoldDropNode popGoldDropNode() { throw new System.NotImplementedException(); }
    public ParticleSystem trailParticleRenderer { get; set; }
    public TopNode topNode { get; set; }
    public void playInterstitialAd() { throw new System.NotImplementedException(); }
    public void playRewardedVideoAd(Action<bool> callback) { throw new System.NotImplementedException(); }
    public void pushFishNode(FishNode node) { throw new System.NotImplementedException(); }
    public void pushGoldDropNode(GoldDropNode node) { throw new System.NotImplementedException(); }
    public void updateBuoyShow(bool show) { throw new System.NotImplementedException(); }
}

// ==== GoldDropNode
public class GoldDropNode : GObject
{
    public GTextField countLabel { get; set; }
}

// ==== ImageLoader
public class ImageLoader
{
    public string url { get; set; }
}

// ==== LevelExpBarNode
public class LevelExpBarNode : GObject
{

}

// ==== LevelUpBtn
public class LevelUpBtn : GObject
{

}

// ==== SheepNode0
public class SheepNode0 : GObject
{

}

// ==== SheepNode1
public class SheepNode1 : GObject
{

}

// ==== SheepNode2
public class SheepNode2 : GObject
{

}

// ==== SheepNode3
public class SheepNode3 : GObject
{

}

// ==== SheepNode4
public class SheepNode4 : GObject
{

}

// ==== SheepNode5
public class SheepNode5 : GObject
{

}

// ==== SheepNode6
public class SheepNode6 : GObject
{

}

// ==== SheepNode7
public class SheepNode7 : GObject
{

}

// ==== SheepNode8
public class SheepNode8 : GObject
{

}

}
