using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using Spine;
using DG.Tweening;
using ClockStone;
using UnityEngine.Purchasing;
namespace Spine.Unity
{
// ==== SkeletonAnimation
public class SkeletonAnimation
{
    public Skeleton skeleton { get; set; }
}

}
