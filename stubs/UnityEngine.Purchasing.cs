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
namespace UnityEngine.Purchasing
{
// ==== Product
public class Product
{
    public ProductMetadata metadata { get; set; }
}

// ==== ProductMetadata
public class ProductMetadata
{
    public string localizedPriceString { get; set; }
}

// ==== ProductType
public enum ProductType {  }

}
