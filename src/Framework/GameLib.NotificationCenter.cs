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
namespace GameLib.NotificationCenter
{
// ==== NotificationCenter
public class NotificationCenter
{
    public static NotificationCenter Default { get; set; }
    public void Post(string name, object sender, object data) { throw new System.NotImplementedException(); }
}

}
