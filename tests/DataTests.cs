// Game data and rules (issue 3): EducationData and the data handlers over the shipped configs.
using System.Collections.Generic;
using Xunit;

public class DataTests
{
    static EducationData NewScene(string key = "main")
    {
        SingletonData<SettingManager>.Instance.currentSceneName = key;
        return new EducationData();
    }

    // A restart: every singleton goes, the saved user defaults stay.
    static EducationData Reload()
    {
        var prefs = Common.StringFromUserDefaults("currentSceneName");
        var saves = new Dictionary<string, string>();
        foreach (var k in new[] { "scene_main", "scene_event1", "shopData" }) saves[k] = Common.StringFromUserDefaults(k);
        TestGame.Reset();
        foreach (var s in saves) if (!string.IsNullOrEmpty(s.Value)) Common.SetStringToUserDefaults(s.Value, s.Key);
        return NewScene(string.IsNullOrEmpty(prefs) ? "main" : prefs);
    }

    static void Wait(double seconds) => NTPManger.Instance.offset += seconds;

    [Fact]
    public void GoldIsEarnedSpentAndShownThroughAddUIGold()
    {
        TestGame.Reset();
        var data = NewScene();
        var raised = new List<int>();
        data.changeResourceEvent += raised.Add;

        data.outputAddGold(120, false, false);
        Assert.Equal(120, data.getTotalGold);
        Assert.Equal(120, data.exp);
        Assert.Equal(0, data.shownGold);
        data.addUIGold(120);
        Assert.Equal(120, data.shownGold);

        data.costGold(50);
        Assert.Equal(70, data.getTotalGold);
        Assert.Equal(70, data.shownGold);
        Assert.Equal(new[] { 1, 1 }, raised);
    }

    [Fact]
    public void SheepUpgradesFollowConfigAndStopAtMaxLevel()
    {
        TestGame.Reset();
        var data = NewScene();
        var fish = data.fishData;
        Assert.Equal((1, 6.0, 26.0), (fish.speedLevel, fish.speed, fish.speedCost));
        Assert.Equal((1, 5.0, 31.0), (fish.outputLevel, fish.output, fish.outputCost));

        data.upgradeFishSpeed();
        data.upgradeFishOutput();
        Assert.Equal((2, 33.0), (fish.speedLevel, fish.speedCost));
        Assert.Equal(5.85, fish.speed, 6);
        Assert.Equal((2, 8.0, 39.0), (fish.outputLevel, fish.output, fish.outputCost));

        for (int i = 0; i < 100; i++) data.upgradeFishSpeed();
        Assert.True(fish.isSpeedMaxLevel);
        Assert.Equal(30, fish.speedLevel);
        Assert.False(fish.isOutputMaxLevel);
    }

    [Fact]
    public void BuyingRazorsUnlocksTheNextAndRaisesLevels()
    {
        TestGame.Reset();
        var data = NewScene();
        var upgraded = new List<BuoyData>();
        data.upgradeBuoyEvent += upgraded.Add;
        var (r1, r2, r3) = (data.buoyDatas[0], data.buoyDatas[1], data.buoyDatas[2]);
        Assert.Equal((BuoyStatus.Unlocking, BuoyStatus.Lock, 50.0), (r1.status, r2.status, r1.cost));
        Assert.Equal("Razor", data.getBuoyUIData(r1).name);

        data.upgradeBuoy(r2);   // locked: nothing happens
        data.upgradeBuoy(r1);
        Assert.Equal((BuoyStatus.Unlock, BuoyStatus.Unlocking, BuoyStatus.Lock), (r1.status, r2.status, r3.status));
        Assert.Equal(new[] { r1 }, data.unlockBuoyDatas);
        Assert.Equal(1, r1.level);

        data.upgradeBuoy(r1);
        Assert.Equal(2, r1.level);
        Assert.Equal(1.1, r1.speed, 6);
        Assert.Equal(new[] { r1, r1 }, upgraded);

        while (!r1.isMaxLevel) data.upgradeBuoy(r1);
        data.upgradeBuoy(r1);
        Assert.Equal(20, r1.level);
        Assert.Equal(20, upgraded.Count);
    }

    [Fact]
    public void FreeUpgradeIsOfferedAfterTheLoopTargetAndTracksAreSaved()
    {
        TestGame.Reset();
        var ads = SingletonData<AdsManager>.Instance;
        for (int i = 0; i < 300 && !ads.HasRewardedVideoAd; i++) UnityEngine.MonoBehaviour.Tick(1 / 30f);
        Assert.True(ads.HasRewardedVideoAd);

        var data = NewScene();
        var speed = data.freeUpgradeUIWithSpeedUpData;
        speed.setLevelUpCount();
        speed.setLevelUpCount();
        Assert.False(speed.sheepSpeedup());
        speed.setLevelUpCount();
        Assert.True(speed.sheepSpeedup());
        Assert.False(speed.sheepOutput());
        Assert.False(data.freeUpgradeUIWithOutputData.sheepOutput());

        speed.setOverStatus();   // next target: 5 level-ups
        for (int i = 0; i < 4; i++) speed.setLevelUpCount();
        Assert.False(speed.sheepSpeedup());

        data = Reload();
        ads = SingletonData<AdsManager>.Instance;
        for (int i = 0; i < 300 && !ads.HasRewardedVideoAd; i++) UnityEngine.MonoBehaviour.Tick(1 / 30f);
        data.freeUpgradeUIWithSpeedUpData.setLevelUpCount();
        Assert.True(data.freeUpgradeUIWithSpeedUpData.sheepSpeedup());
    }

    [Fact]
    public void BoostsGiveTheirMultipleUntilTheyRunOut()
    {
        TestGame.Reset();
        var data = NewScene();
        var changes = new List<int>();
        data.multipleChangeEvent += changes.Add;
        Assert.Equal((1f, 1f), (data.multipleOutput, data.multipleSpeed));

        data.outputAddRemainTime(true);
        data.speedupAddRemainTime(false);
        Assert.Equal((2f, 1.5f), (data.multipleOutput, data.multipleSpeed));
        Assert.Equal(300, data.multipleOutputData.remainTime, 0);
        Assert.Equal(30, data.multipleSpeedupData.remainTime, 0);

        Wait(31);
        data.update(0.1f);
        Assert.Equal((2f, 1f), (data.multipleOutput, data.multipleSpeed));
        Wait(270);
        data.update(0.1f);
        data.update(0.1f);
        Assert.True(data.multipleOutputData.isExpired);
        Assert.Equal(1f, data.multipleOutput);
        Assert.Equal(new[] { 1, 2, 2, 1 }, changes);
    }

    [Fact]
    public void AdPropCycleOffersSpeedupThenSkipsAddGoldWithoutRazors()
    {
        TestGame.Reset();
        var data = NewScene();
        var log = new List<string>();
        data.speedupUIData.prepareAppearAdProp += c => log.Add("appear" + c.id);
        data.speedupUIData.disappearAdPropEvent += c => log.Add("gone" + c.id);

        data.update(1);            // Check: speed-up not running -> Prepare for the interval
        data.update(1);
        Assert.Empty(log);
        Wait(60);
        data.update(1);            // Stay
        Assert.Equal(new[] { "appear2" }, log);
        Assert.Equal(100, data.speedupUIData.stayDelayValue, 0);
        data.update(15);           // Over
        Assert.Equal(new[] { "appear2", "gone2" }, log);
        Assert.Equal(AdPropConfig.AddGold, NextConfig(data));
        data.update(1);            // add-gold: no razor unlocked -> skipped
        Assert.Equal(AdPropConfig.SpeedupId, NextConfig(data));
        Assert.Equal(2, log.Count);
    }

    static int NextConfig(EducationData data)
    {
        data.update(0);
        data.update(0.01f);
        return data.speedupUIData.adPropConfig.id;
    }

    [Fact]
    public void LevelUpNeedsTheLevelsExp()
    {
        TestGame.Reset();
        var data = NewScene();
        var levels = new List<int>();
        data.changeLevelEvent += levels.Add;
        data.outputAddGold(99, false, false);
        data.levelUp();
        Assert.False(data.canLevelUp);
        Assert.Equal(1, data.userData.userLevel);

        data.outputAddGold(31, false, false);
        Assert.True(data.canLevelUp);
        data.levelUp();
        Assert.Equal((2, 30.0, 300.0), (data.userData.userLevel, data.exp, data.levelExp));
        Assert.Equal(new[] { 2 }, levels);
    }

    [Fact]
    public void ScenesFollowTheSettingAndKeepTheirOwnProgress()
    {
        TestGame.Reset();
        var data = NewScene();
        Assert.Equal(1, data.currentEventData.id);
        Assert.Equal(2, data.getNextEventData().id);
        data.outputAddGold(500, true, true);

        DataHandler<EventDataHandler>.Instance.unlockEventById(2);
        Assert.True(DataHandler<EventDataHandler>.Instance.events[1].isUnlock);
        data = NewScene("event1");
        Assert.Equal((2, 0.0), (data.currentEventData.id, data.getTotalGold));
        data.outputAddGold(7, false, true);

        Assert.Equal(10, NewScene("event2").getNextEventData().id);
        Assert.Null(NewScene("comingSoon").getNextEventData());
        Assert.Equal(500, NewScene("main").getTotalGold);
        Assert.Equal(7, NewScene("event1").getTotalGold);
    }

    [Fact]
    public void ShopRewardsCostsLimitsAndUnpaidRemoveAds()
    {
        TestGame.Reset();
        var data = NewScene();
        var shop = DataHandler<ShopDataHandler>.Instance;
        var removeAds = shop.removeAdConfig;
        Assert.Equal(1, removeAds.LevelRewardId);      // level 1 -> table entry
        data.userData.userLevel = 5;
        Assert.Equal(0, removeAds.LevelRewardId);      // no entry for level 5
        Assert.Null(removeAds.RewardKeyCount);
        Assert.Equal(ServerErrorCode.Success, removeAds.CheckResourceEnough);

        var pack = new ShopProductConfig();
        pack.ReloadConfig(new Dictionary<string, object> { ["productId"] = 2L, ["rewardId"] = 2L, ["costId"] = 2L, ["limitCount"] = 2L });
        Assert.Equal(2, pack.LevelRewardId);
        Assert.Equal(("gold", 20000L), (pack.RewardKeyCount.Key, pack.RewardKeyCount.Count));
        data.outputAddGold(999, false, false);
        Assert.Equal(ServerErrorCode.ResourceNotEnough, pack.CheckResourceEnough);
        data.outputAddGold(1, false, false);
        Assert.Equal(ServerErrorCode.Success, pack.CheckResourceEnough);
        Assert.Equal(ServerErrorCode.ConfigNotFound, ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(99));

        var bought = new ShopProductData();   // checkReachLimit: true while below the limit
        bought.reloadDataByConfig(pack);
        Assert.True(bought.checkReachLimit());
        bought.currentCount = 2;
        Assert.False(bought.checkReachLimit());

        var iap = SingletonData<GamePurchasing.IAPManager>.Instance;
        Assert.Null(iap.GetProduct(removeAds.ProductIdentifier));
        Assert.False(iap.PurchaseProduct(removeAds.ProductIdentifier));
        Assert.True(iap.billingDisabled);
        Assert.False(ShopDataHandler.Instance.adsRemoved);

        shop.purchased(removeAds.ProductIdentifier);   // what a completed store purchase reports
        Reload();
        Assert.True(ShopDataHandler.Instance.adsRemoved);
    }

    [Fact]
    public void QuitAndLoadRestoresTheScene()
    {
        TestGame.Reset();
        var data = NewScene();
        data.outputAddGold(5000, true, true);
        data.upgradeFishSpeed();
        data.upgradeBuoy(data.buoyDatas[0]);
        data.upgradeBuoy(data.buoyDatas[0]);
        data.levelUp();
        data.outputAddRemainTime(true);
        data.useGameIns();
        data.outputAddGold(1, false, false);
        data.update(5);            // the periodic save

        data = Reload();
        Assert.Equal((5001.0, 2, 2), (data.getTotalGold, data.userData.userLevel, data.fishData.speedLevel));
        Assert.Equal((2, BuoyStatus.Unlocking), (data.buoyDatas[0].level, data.buoyDatas[1].status));
        Assert.Single(data.unlockBuoyDatas);
        Assert.Equal(2f, data.multipleOutput);
        Assert.Equal(2, data.gameInsCount);

        Wait(1800);
        data.update(0.1f);
        Assert.Equal(3, data.gameInsCount);
    }
}
