/*
 * Boots the game through a fresh Main component on a new GameObject and then drives it only from
 * outside: fixed 1/30 s ticks of every MonoBehaviour, synthetic touches on the FairyGUI stage, and
 * direct calls on EducationData for upgrades, experience and gold. Every test goes through
 * StartGame, which resets the shared test state before creating Main. Assertions read the scene
 * back through EducationNode.Instance: the world node's fish and razor nodes, the top bar's labels
 * and status controllers, and the menu list's cells. Gold checks compare getTotalGold, which
 * changes at once, with shownGold, which catches up over later frames.
 */
using System.Linq;
using EducationUI;
using FairyGUI;
using UnityEngine;
using Xunit;

// The main screen as the host drives it: the start, frames of 1/30 s and touches on the stage.
public class MainScreenTests
{
    /// <summary>
    /// One host frame; every tick in these tests advances by exactly this step.
    /// </summary>
    const float Frame = 1f / 30f;
    /// <summary>
    /// The running Main's GameObject, kept in a field so a test can destroy it to simulate
    /// quitting.
    /// </summary>
    GameObject _main;

    EducationNode StartGame()
    {
        // Reset must come before the new Main so the game starts from the shared test defaults;
        // the 0.1 s of frames (about three ticks) lets Main build the scene before
        // EducationNode.Instance is read.
        TestGame.Reset();
        _main = new GameObject("Main");
        _main.AddComponent<Main>();
        Frames(0.1f);
        return EducationNode.Instance;
    }

    static void Frames(float seconds)
    {
        // The condition is re-checked on every pass, so a fractional count runs one extra tick
        // (2.5 frames ticks at i = 0, 1 and 2), and anything under one frame still runs one tick;
        // Frames(Frame) is exactly one tick and Frames(1) about thirty.
        for (int i = 0; i < Mathf.Max(1f, seconds / Frame); i++)
            MonoBehaviour.Tick(Frame);
    }

    static void Swipe(float x1, float y1, float x2, float y2)
    {
        // A full drag: press, four moves at quarter steps, release, each followed by one tick so
        // the stage sees them in separate frames. Swipe(60, 330, 130, 330) passes x = 77.5, 95,
        // 112.5 and 130 at y 330.
        Stage.inst.TouchBegin(x1, y1);
        Frames(Frame);
        for (int i = 1; i <= 4; i++)
        {
            Stage.inst.TouchMove(x1 + (x2 - x1) * i / 4, y1 + (y2 - y1) * i / 4);
            Frames(Frame);
        }
        Stage.inst.TouchEnd(x2, y2);
        Frames(Frame);
    }

    [Fact]
    public void StartOpensMainSceneWithFieldTopBarAndMenu()
    {
        EducationNode node = StartGame();

        Assert.Equal("main", SingletonData<SettingManager>.Instance.currentSceneName);
        Assert.Contains(node, GRoot.inst.GetChildren());
        Assert.Equal(12, node.worldNode.GetChildren().OfType<FishNode>().Count());
        Assert.Equal("main", node.worldNode.GetChildren().OfType<FishNode>().First().status.selectedPage);
        // The top bar shows the displayed gold formatted by toMPString, not the total, which can
        // run ahead of it.
        Assert.Equal(node.mainData.shownGold.toMPString(), node.topNode.goldCountLabel.text);
        Assert.Contains(node.mainData.userData.userLevel.ToString(), node.topNode.levelLabel.text);
    }

    [Fact]
    public void MenuListsACellForEachUpgradeRazorAndSetting()
    {
        EducationNode node = StartGame();
        EducationData data = node.mainData;
        // Speed, output, a cell a razor, next scene, remove ads, switch.
        Assert.Equal(data.buoyDatas.Count + 5, node.menuList.numChildren);
        Assert.Equal("switch", ((MenuCellNode)node.menuList.GetChildAt(node.menuList.numChildren - 1)).node.status.selectedPage);
    }

    [Fact]
    public void SwipeShearsGrownSheepOnceAndTheyRegrow()
    {
        EducationNode node = StartGame();
        EducationData data = node.mainData;
        // Both totals are read before the swipe; pay is one shear's reward, the fish output times
        // the current output multiplier.
        double gold = data.getTotalGold, shown = data.shownGold;
        double pay = data.fishData.output * data.multipleOutput;

        // Over sheep0 only (field at y 220, sheep0 at 95,110 in it).
        Swipe(60, 330, 130, 330);
        // The total rises at once by exactly one payment, so four touch moves over the sheep still
        // shear it only once.
        Assert.Equal(gold + pay, data.getTotalGold, 3);
        // shownGold lags the total and needs about a second of frames to reach it.
        Frames(1);
        Assert.Equal(shown + pay, data.shownGold, 3);
        Assert.Equal(data.shownGold.toMPString(), node.topNode.goldCountLabel.text);

        // A second swipe right away pays nothing, as the sheep is still shorn.
        Swipe(60, 330, 130, 330);
        Assert.Equal(gold + pay, data.getTotalGold, 3);

        // Waits out the cut delay, then the regrow time (fish speed divided by the speed
        // multiplier), then one spare second, so the next swipe finds the sheep grown again.
        Frames(FishNode.SheepCutDelay + (float)data.fishData.speed / data.multipleSpeed + 1f);
        Swipe(60, 330, 130, 330);
        Assert.Equal(gold + 2 * pay, data.getTotalGold, 3);
    }

    /// <summary>
    /// Largest distance the unit's node moves in a single tick over ten ticks, used as a measure of
    /// its speed.
    /// </summary>
    static float MaxStep(Unit unit)
    {
        float max = 0;
        for (int i = 0; i < 10; i++)
        {
            Vector2 before = unit.node.xy;
            Frames(Frame);
            max = Mathf.Max(max, (unit.node.xy - before).magnitude);
        }
        return max;
    }

    [Fact]
    public void UnlockedRazorRoamsInsideFieldShearsAndStopsWhenSwitchedOff()
    {
        EducationNode node = StartGame();
        EducationData data = node.mainData;
        Assert.Empty(node.unitMgr.buoys);

        // Buying the first level of the first razor spawns exactly one unit where there were none.
        data.upgradeBuoy(data.buoyDatas[0]);
        Assert.Single(node.unitMgr.buoys);
        Unit buoy = node.unitMgr.buoys[0];
        double gold = data.getTotalGold;
        Vector2 start = buoy.node.xy;
        // 600 ticks is about 20 s; every position must stay at least 125 from each edge of the
        // world node, and the razor must have moved and earned gold on its own.
        for (int i = 0; i < 600; i++)
        {
            Frames(Frame);
            Vector2 p = buoy.node.xy;
            Assert.InRange(p.x, 125f, node.worldNode.width - 125f);
            Assert.InRange(p.y, 125f, node.worldNode.height - 125f);
        }
        Assert.NotEqual(start, buoy.node.xy);
        Assert.True(data.getTotalGold > gold);

        float slow = MaxStep(buoy);
        // A second upgrade must raise the largest step by more than 0.1.
        data.upgradeBuoy(data.buoyDatas[0]);
        Assert.True(MaxStep(buoy) > slow + 0.1f);

        // With the flag cleared and updateBuoyShow(false) called, the razor must be hidden and
        // stay exactly where it stopped for a whole second.
        EduParameter.CanShowBuoy = false;
        node.updateBuoyShow(false);
        Vector2 stopped = buoy.node.xy;
        Frames(1);
        Assert.False(buoy.node.visible);
        Assert.Equal(stopped, buoy.node.xy);
    }

    [Fact]
    public void ExpFillsBarThenLevelUpButtonRaisesLevel()
    {
        EducationNode node = StartGame();
        EducationData data = node.mainData;
        int level = data.userData.userLevel;
        // Pays one output at a time until a level-up is possible; the 10000 cap ends the loop if
        // it never becomes possible.
        for (int i = 0; i < 10000 && !data.canLevelUp; i++)
            data.outputAddGold(data.fishData.output, true, false);
        // One tick lets the top bar refresh: status index 1 shows the level-up button and the bar
        // reads full at 100.
        Frames(Frame);
        Assert.Equal(1, node.topNode.levelUpStatus.selectedIndex);
        Assert.Equal(100, node.topNode.expBarNode.value, 1);

        // The click raises the level by one, hides the button again and updates the level label.
        node.topNode.levelUpBtn.FireClick();
        Frames(Frame);
        Assert.Equal(level + 1, data.userData.userLevel);
        Assert.Equal(0, node.topNode.levelUpStatus.selectedIndex);
        Assert.Contains((level + 1).ToString(), node.topNode.levelLabel.text);
    }

    [Fact]
    public void SpeedupOfferComesAndGoesAndBoostCountsDown()
    {
        EducationNode node = StartGame();
        EducationData data = node.mainData;
        AdPropConfig config = data.speedupConfig;
        Assert.False(node.topNode.speedupPropNode.visible);

        Frames(1.5f);
        // Moving the NTPManger offset forward by the offer interval makes the offer due without
        // waiting; the frames on either side let the top bar notice.
        NTPManger.Instance.offset += config.interval;
        Frames(1.5f);
        Assert.True(node.topNode.speedupPropNode.visible);
        // Left untaken for its stay time plus a spare second, the offer hides again.
        Frames(config.stayTime + 1);
        Assert.False(node.topNode.speedupPropNode.visible);

        // Starting the boost directly shows the prop in status 1 with a mm:ss countdown and a
        // speed multiplier above one.
        data.speedupAddRemainTime(false);
        Frames(Frame);
        Assert.True(node.topNode.speedupPropNode.visible);
        Assert.Equal(1, node.topNode.speedupPropNode.status.selectedIndex);
        Assert.Matches(@"^\d\d:\d\d$", node.topNode.speedupPropNode.timeLabel.text);
        Assert.True(data.multipleSpeed > 1);

        // Jumping the clock past the boost duration ends it: the multiplier falls back to exactly
        // 1 and the prop hides.
        NTPManger.Instance.offset += config.notAd.duration + 1;
        Frames(Frame);
        Assert.Equal(1f, data.multipleSpeed);
        Assert.False(node.topNode.speedupPropNode.visible);
    }

    [Fact]
    public void QuitAndStartAgainContinuesSavedProgress()
    {
        EducationNode node = StartGame();
        Swipe(60, 330, 130, 330);
        double gold = node.mainData.getTotalGold;

        // Destroying Main and adding a new one simulates quitting and relaunching; the relaunch
        // builds a new scene object that loads the same total.
        UnityEngine.Object.Destroy(_main);
        _main = new GameObject("Main");
        _main.AddComponent<Main>();
        Frames(Frame);

        Assert.NotSame(node, EducationNode.Instance);
        Assert.Equal(gold, EducationNode.Instance.mainData.getTotalGold, 3);
    }

    [Fact]
    public void RewardedVideoPlaysUnlessAdsRemovedThenGrantsAtOnceAndNoInterstitial()
    {
        EducationNode node = StartGame();
        Frames(2);
        bool? rewarded = null;
        // With ads on, the callback doesn't run at once; it must arrive with true within ten
        // seconds of frames.
        node.playRewardedVideoAd(r => rewarded = r);
        Assert.Null(rewarded);
        Frames(10);
        Assert.True(rewarded);

        ShopDataHandler shop = DataHandler<ShopDataHandler>.Instance;
        // After the remove-ads purchase is recorded, the rewarded call grants synchronously and
        // the interstitial call leaves PlayAds false.
        shop.purchased(shop.removeAdConfig.ProductIdentifier);
        rewarded = null;
        AdsUtils.PlayAds = false;
        node.playRewardedVideoAd(r => rewarded = r);
        node.playInterstitialAd();
        Assert.True(rewarded);
        Assert.False(AdsUtils.PlayAds);
    }

    [Fact]
    public void TapOnLockedRazorTakesNoGold()
    {
        EducationNode node = StartGame();
        EducationData data = node.mainData;
        // Gives 60 gold, then finds the first locked cell by its lock page and computes its centre
        // in stage coordinates.
        data.outputAddGold(60, true, true);
        Frames(Frame);
        MenuCellNode locked = node.menuList.GetChildren().OfType<MenuCellNode>().First(c => c.node.status.selectedPage == "lock");
        Vector2 centre = locked.LocalToGlobal(new Vector2(locked.width / 2, locked.height / 2));

        // Press and release with no tick between form a tap; the gold must stay 60 and the cell
        // locked.
        Stage.inst.TouchBegin(centre.x, centre.y);
        Stage.inst.TouchEnd(centre.x, centre.y);

        Assert.Equal(60, data.getTotalGold, 3);
        Assert.Equal("lock", locked.node.status.selectedPage);
    }
}
