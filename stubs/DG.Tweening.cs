using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using Spine;
using Spine.Unity;
using ClockStone;
using UnityEngine.Purchasing;
namespace DG.Tweening
{
// ==== Sequence
public class Sequence : Tween
{
    public Sequence Append(Tween t) { throw new System.NotImplementedException(); }
    public Sequence AppendInterval(float interval) { throw new System.NotImplementedException(); }
    public Sequence OnComplete(TweenDone action) { throw new System.NotImplementedException(); }
}

// ==== Tween
public class Tween
{

}

// ==== TweenDone
public delegate void TweenDone();

}
