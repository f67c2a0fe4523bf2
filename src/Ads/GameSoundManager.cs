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
// ==== AdBUD
public class AdBUD : AdNetwork
{
    public AdBUD() { }
}

// ==== GameSoundManager
public static class GameSoundManager
{
    public static void playAds() { throw new System.NotImplementedException(); }
    public static void playSFX(string audioId) { throw new System.NotImplementedException(); }
    public static void stopAds() { throw new System.NotImplementedException(); }
}

