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
using UnityEngine.Purchasing;
namespace GameSDK
{
// ==== ChannelManager
public class ChannelManager
{
    public static ChannelManager Instance { get; set; }
    public void TrackingAdView(string userId, string adType, string currency, int eventId, string adScene) { throw new System.NotImplementedException(); }
    public void TrackingBuoyUpgradeEvent(string userId, int level, int eventId, int buoyId) { throw new System.NotImplementedException(); }
    public void TrackingClickButton(string userId, string buttonName, int eventId) { throw new System.NotImplementedException(); }
    public void TrackingOutputUpgradeEvent(string userId, int level, int eventId) { throw new System.NotImplementedException(); }
    public void TrackingShowButton(string userId, string buttonName, int eventId) { throw new System.NotImplementedException(); }
    public void TrackingSpeedUpUpgradeEvent(string userId, int level, int eventId) { throw new System.NotImplementedException(); }
}

}
