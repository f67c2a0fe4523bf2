using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using Spine.Unity;
using DG.Tweening;
using ClockStone;
using UnityEngine.Purchasing;
namespace Spine
{
// ==== Attachment
public class Attachment
{
    public string Name { get; set; }
}

// ==== RegionAttachment
public class RegionAttachment : Attachment
{

}

// ==== Skeleton
public class Skeleton
{
    public IEnumerable<Slot> DrawOrder { get; set; }
}

// ==== Slot
public class Slot
{
    public Attachment Attachment { get; set; }
}

}
