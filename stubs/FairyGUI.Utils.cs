using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using FairyGUI;
using Spine;
using Spine.Unity;
using DG.Tweening;
using ClockStone;
using UnityEngine.Purchasing;
namespace FairyGUI.Utils
{
// ==== XML
public class XML
{

}

}
