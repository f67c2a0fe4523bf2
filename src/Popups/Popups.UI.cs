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
// ==== MenuCellNodeType
public enum MenuCellNodeType { ChangeScene, FishSpeed, FishOutput, Buoy, RemoveAd, Switch }

// ==== MenuNode
public class MenuNode : GObject
{
    public Controller status { get; set; }
    public GTextField descLabel { get; set; }
    public GTextField levelLabel { get; set; }
    public GTextField lockLabel { get; set; }
    public GTextField nameLabel { get; set; }
    public GTextField priceLabel { get; set; }
    public GTextField removeAdPriceLabel { get; set; }
    public GTextField switchLabel { get; set; }
    public GTextField unlockLabel { get; set; }
    public ImageLoader iconNode { get; set; }
}

}
