// Game data and rules: EducationData and the data handlers over the shipped configs.
using System.Collections.Generic;
using Xunit;

public class DataTests
{
    /// <summary>
    /// The scene name is set on SettingManager before the constructor runs. An EducationData made
    /// after the change reads that scene's progress, as the scene test checks.
    /// </summary>
    static EducationData NewScene(string key = "main")
    {
        SingletonData<SettingManager>.Instance.currentSceneName = key;
        return new EducationData();
    }

    /// <summary>
    /// Moves time forward by shifting NTPManger's offset, without any update call, so rules based
    /// on time see the seconds pass.
    /// </summary>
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
        // Earned gold raises the total and exp at once, but the shown gold moves only through
        // addUIGold.
        Assert.Equal(0, data.shownGold);
        data.addUIGold(120);
        Assert.Equal(120, data.shownGold);

        data.costGold(50);
        Assert.Equal(70, data.getTotalGold);
        Assert.Equal(70, data.shownGold);
        // The three gold calls above raise only two change events, both carrying the gold resource
        // id.
        Assert.Equal(new[] { EducationData.GoldResourceId, EducationData.GoldResourceId }, raised);
    }

    [Fact]
    public void BuyingRazorsUnlocksTheNextAndRaisesLevels()
    {
        TestGame.Reset();
        var data = NewScene();
        var upgraded = new List<BuoyData>();
        data.upgradeBuoyEvent += upgraded.Add;
        var (r1, r2, r3) = (data.buoyDatas[0], data.buoyDatas[1], data.buoyDatas[2]);
        // Only the first razor starts as buyable, at a cost of 50.
        Assert.Equal((BuoyStatus.Unlocking, BuoyStatus.Lock, 50.0), (r1.status, r2.status, r1.cost));
        Assert.Equal("Razor", data.getBuoyUIData(r1).name);

        data.upgradeBuoy(r1);
        // Buying the Unlocking razor unlocks it at level 1 and makes the next one Unlocking.
        Assert.Equal((BuoyStatus.Unlock, BuoyStatus.Unlocking, BuoyStatus.Lock), (r1.status, r2.status, r3.status));
        Assert.Equal(new[] { r1 }, data.unlockBuoyDatas);
        Assert.Equal(1, r1.level);

        data.upgradeBuoy(r1);
        Assert.Equal(2, r1.level);
        Assert.Equal(1.1, r1.speed, 6);
        Assert.Equal(new[] { r1, r1 }, upgraded);

        while (!r1.isMaxLevel) data.upgradeBuoy(r1);
        // Level 20 is the cap. Every purchase raised one upgrade event, including the one that
        // unlocked the razor.
        Assert.Equal(20, r1.level);
        Assert.Equal(20, upgraded.Count);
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
        // The 60 s wait is what lets the third update move the cycle on to Stay. That update
        // offers the speed-up prop, id 2, with stayDelayValue 100.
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

    /// <summary>
    /// Steps the cycle with a zero-length update and then a 0.01 s one, then reads which prop
    /// config is current.
    /// </summary>
    static int NextConfig(EducationData data)
    {
        data.update(0);
        data.update(0.01f);
        return data.speedupUIData.adPropConfig.id;
    }

    [Fact]
    public void ScenesFollowTheSettingAndKeepTheirOwnProgress()
    {
        TestGame.Reset();
        var data = NewScene();
        Assert.Equal(1, data.currentEventData.id);
        Assert.Equal(2, data.getNextEventData().id);
        data.outputAddGold(500, true, true);

        // Unlocking event 2 marks events[1], so events is zero-based while event ids start at 1.
        DataHandler<EventDataHandler>.Instance.unlockEventById(2);
        Assert.True(DataHandler<EventDataHandler>.Instance.events[1].isUnlock);
        data = NewScene("event1");
        // The event1 scene starts at event 2, with none of the 500 gold earned in main.
        Assert.Equal((2, 0.0), (data.currentEventData.id, data.getTotalGold));
        data.outputAddGold(7, false, true);

        Assert.Equal(10, NewScene("event2").getNextEventData().id);
        Assert.Null(NewScene("comingSoon").getNextEventData());
        // Each scene keeps its own gold: 500 in main and 7 in event1.
        Assert.Equal(500, NewScene("main").getTotalGold);
        Assert.Equal(7, NewScene("event1").getTotalGold);
    }

    [Fact]
    public void ShopRewardsAndLimits()
    {
        TestGame.Reset();
        var data = NewScene();
        var shop = DataHandler<ShopDataHandler>.Instance;
        var removeAds = shop.removeAdConfig;
        Assert.Equal(1, removeAds.LevelRewardId);      // level 1 -> table entry
        Assert.Equal(("gold", 1000L), (removeAds.RewardKeyCount.Key, removeAds.RewardKeyCount.Count));
        data.userData.userLevel = 5;
        // The reward table is looked up by user level. Level 5 has no entry, so the id is 0, the
        // reward is null and the check still gives Success.
        Assert.Equal(0, removeAds.LevelRewardId);      // no entry for level 5
        Assert.Null(removeAds.RewardKeyCount);
        Assert.Equal(ServerErrorCode.Success, removeAds.CheckResourceEnough);

        var pack = new ShopProductConfig();
        pack.ReloadConfig(new Dictionary<string, object> { ["productId"] = 2L, ["rewardId"] = 2L, ["costId"] = 2L, ["limitCount"] = 2L });
        Assert.Equal(2, pack.LevelRewardId);
        Assert.Equal(("gold", 20000L), (pack.RewardKeyCount.Key, pack.RewardKeyCount.Count));
        // An unknown cost id gives ConfigNotFound as a result code.
        Assert.Equal(ServerErrorCode.ConfigNotFound, ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(99));

        var bought = new ShopProductData();   // checkReachLimit: true once the limit is met
        bought.reloadDataByConfig(pack);
        Assert.False(bought.checkReachLimit());
        bought.currentCount = 2;
        Assert.True(bought.checkReachLimit());
    }
}
