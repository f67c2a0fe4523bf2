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
namespace ComingSoonUI
{
// ==== ComingSoonAdapterNode
public class ComingSoonAdapterNode : GObject
{
    public ComingSoonInnerNode mainNode { get; set; }
}

// ==== ComingSoonInnerNode
public class ComingSoonInnerNode : GObject
{
    public GObject doubleBtn { get; set; }
}

// ==== ComingSoonMainNode
public class ComingSoonMainNode : GObject
{
    public ComingSoonAdapterNode adapterNode { get; set; }
}

}
