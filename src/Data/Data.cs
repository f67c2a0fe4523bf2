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
// ==== EducationData
public class EducationData
{
    public AdFreeUpgradeUIData freeUpgradeUIWithOutputData { get; set; }
    public AdFreeUpgradeUIData freeUpgradeUIWithSpeedUpData { get; set; }
    public AdPropConfig outputConfig { get; set; }
    public AdPropUIData speedupUIData { get; set; }
    public double getTotalGold { get; set; }
    public EducationNode mainNode { get; set; }
    public event OnChangeLevel changeLevelEvent;
    public event OnChangeResource changeResourceEvent;
    public event OnUpgradeBuoy upgradeBuoyEvent;
    public EventData currentEventData { get; set; }
    public EventData getNextEventData() { throw new System.NotImplementedException(); }
    public FishUIData fishUIData { get; set; }
    public float multipleOutput { get; set; }
    public float multipleSpeed { get; set; }
    public int gameInsCount { get; set; }
    public int gameInsUpdataTime { get; set; }
    public List<BuoyData> unlockBuoyDatas { get; set; }
    public MultipleData multipleOutputData { get; set; }
    public MultipleData multipleSpeedupData { get; set; }
    public BuoyUIData getBuoyUIData(BuoyData buoyData) { throw new System.NotImplementedException(); }
    public UserData userData { get; set; }
    public void addUIGold(double gold) { throw new System.NotImplementedException(); }
    public void costGold(double cost) { throw new System.NotImplementedException(); }
    public void outputAddGold(double gold, bool a, bool b) { throw new System.NotImplementedException(); }
    public void outputAddRemainTime(bool isAd) { throw new System.NotImplementedException(); }
    public void saveAdFreeUpgrade() { throw new System.NotImplementedException(); }
    public void upgradeBuoy(BuoyData buoyData) { throw new System.NotImplementedException(); }
    public void upgradeFishOutput() { throw new System.NotImplementedException(); }
    public void upgradeFishSpeed() { throw new System.NotImplementedException(); }
}

// ==== EduParameter
public static class EduParameter
{
    public static bool CanShowBuoy { get; set; }
    public static double BuoySpeedCF { get; set; }
}

// ==== EventConfig
public class EventConfig
{
    public int UnlockLevel { get; set; }
    public string Key { get; set; }
}

// ==== EventData
public class EventData
{
    public EventConfig config { get; set; }
    public int id { get; set; }
    public ObjectConfig objectConfig { get; set; }
}

// ==== EventDataHandler
public class EventDataHandler
{
    public void unlockEventById(int id) { throw new System.NotImplementedException(); }
}

// ==== FishData
public class FishData
{
    public bool isOutputMaxLevel { get; set; }
    public bool isSpeedMaxLevel { get; set; }
    public double output { get; set; }
    public double outputCost { get; set; }
    public double speed { get; set; }
    public double speedCost { get; set; }
    public int outputLevel { get; set; }
    public int speedLevel { get; set; }
}

// ==== FishUIData
public class FishUIData
{

}

// ==== GameUserData
public class GameUserData
{
    public int userLevel { get; set; }
}

// ==== LocalizableDataHandler
public class LocalizableDataHandler
{
    public string TimeUnitS { get; set; }
}

// ==== MultipleData
public class MultipleData
{
    public bool isExpired { get; set; }
    public double remainTime { get; set; }
}

// ==== NotificationManager
public class NotificationManager
{
    public bool GetNotificationsAllowed() { throw new System.NotImplementedException(); }
    public void ScheduleLogin() { throw new System.NotImplementedException(); }
}

// ==== ObjectConfig
public class ObjectConfig
{
    public string Desc { get; set; }
    public string ShowUrl { get; set; }
    public string Title { get; set; }
    public string Url { get; set; }
}

// ==== ObjectDataHandler
public class ObjectDataHandler
{
    public ObjectConfig GetObjectConfig(string key) { throw new System.NotImplementedException(); }
    public ObjectConfig GetObjectConfig(string type, int id) { throw new System.NotImplementedException(); }
    public ServerErrorCode CheckEnough(int costId) { throw new System.NotImplementedException(); }
}

// ==== RewardDataHandler
public class RewardDataHandler
{
    public ObjectKeyCount GetFirstReward(int rewardId) { throw new System.NotImplementedException(); }
}

// ==== ServerErrorCode
public enum ServerErrorCode {  }

// ==== SettingManager
public class SettingManager
{
    public string currentSceneName { get; set; }
}

// ==== ShopDataHandler
public class ShopDataHandler : DataHandler<ShopDataHandler>
{
    public bool adsRemoved { get; set; }
}

// ==== ShopLevelRewardConfig
public class ShopLevelRewardConfig
{
    public int Level { get; set; }
    public int RewardId { get; set; }
}

// ==== UserData
public class UserData
{
    public int userLevel { get; set; }
}

// ==== UserDataHandler
public class UserDataHandler
{
    public GameUserData GameUserData { get; set; }
}

