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
// ==== GameInstanceAddTimeWindow
public class GameInstanceAddTimeWindow : PopupWindowBase
{
    public GameInstanceAddTimeWindow(float addTime, Action onAccept, Action onDecline) { }
}

// ==== GameInstanceAreaConfig
public class GameInstanceAreaConfig
{
    public float x { get; set; }
    public float y { get; set; }
}

// ==== GameInstanceConfig
public class GameInstanceConfig
{
    public Dictionary<string, GameInstanceAreaConfig> areaConfig { get; set; }
    public float addTime { get; set; }
    public float addTime1 { get; set; }
    public float gameTime { get; set; }
    public float propTime2 { get; set; }
    public float propTime3 { get; set; }
    public GameInstanceWaveListConfig lastWaveConfig { get; set; }
    public GameInstanceWaveListConfig lastWaveConfig1 { get; set; }
    public GameInstanceWaveListConfig waveConfig { get; set; }
    public int baseScore { get; set; }
}

// ==== GameInstanceDataHandler
public class GameInstanceDataHandler
{
    public GameInstanceConfig instanceConfig { get; set; }
}

// ==== GameInstanceRewardWindow
public class GameInstanceRewardWindow : PopupWindowBase
{
    public GameInstanceRewardWindow(int score) { }
    public void addRemovedFromStageEvent(Action onRemoved) { throw new System.NotImplementedException(); }
}

// ==== GameInstanceWaveConfig
public class GameInstanceWaveConfig
{
    public float interval { get; set; }
    public List<GameInstanceWaveCountsConfig> counts { get; set; }
}

// ==== GameInstanceWaveCountsConfig
public class GameInstanceWaveCountsConfig
{
    public float dropRate { get; set; }
    public float interval { get; set; }
    public float time { get; set; }
    public int type { get; set; }
    public string area { get; set; }
}

// ==== GameInstanceWaveListConfig
public class GameInstanceWaveListConfig
{
    public int loopIndex { get; set; }
    public List<GameInstanceWaveConfig> list { get; set; }
}

