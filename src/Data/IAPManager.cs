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
namespace GamePurchasing
{
// ==== IAPManager
public class IAPManager
{
    public bool billingDisabled { get; set; }
    public bool PurchaseProduct(string productIdentifier) { throw new System.NotImplementedException(); }
    public Product GetProduct(string productIdentifier) { throw new System.NotImplementedException(); }
    public void SendMail(string subject, string body, string system, string ok, string cancel, string send) { throw new System.NotImplementedException(); }
}

}
