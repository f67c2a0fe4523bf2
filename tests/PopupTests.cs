// The menu cells, TopNode's buttons and the popup windows, driven as the host drives them.
using System;
using System.IO;
using System.Linq;
using FairyGUI;
using CommonUI;
using EducationUI;
using GuideUI;
using UnityEngine;
using Xunit;

public class PopupTests
{
    /// <summary>
    /// Resets shared state, binds the UI packages' component classes and loads CommonUI, enough to
    /// show popups without starting the game.
    /// </summary>
    static void Packages()
    {
        TestGame.Reset();
        CommonUIBinder.BindAll();
        RateUI.RateUIBinder.BindAll();
        GuideUIBinder.BindAll();
        UIPackage.AddPackage("CommonUI");
    }

    // The game as the host starts it.
    static EducationNode Start()
    {
        TestGame.Reset();
        new GameObject("Main").AddComponent<Main>();
        // One second of frames lets Main build the scene before its instance is read.
        TestGame.Frames(1f);
        return EducationNode.Instance;
    }

    static MenuCellNode Cell(EducationNode scene, int index)
    {
        // Cells by position as the tests use them: 0 speed, 2 and 3 the first two razors, 7 next
        // scene, 8 remove ads, 9 switch.
        return (MenuCellNode)scene.menuList.GetChildAt(index);
    }

    static void Gold(EducationNode scene, double gold)
    {
        scene.mainData.outputAddGold(gold, true, true);
    }

    static void Level(EducationData data, int level)
    {
        // Adds a level's worth of experience and levels up until the target is reached, so each
        // levelUp call must raise the level or the loop never ends.
        while (data.userData.userLevel < level)
        {
            data.userData.exp += data.levelExp;
            data.levelUp();
        }
    }

    static T Top<T>() where T : class
    {
        var root = GRoot.inst;
        // The topmost child of GRoot as T, or null when the root is empty or that child is another
        // type.
        return root.numChildren == 0 ? null : root.GetChildAt(root.numChildren - 1) as T;
    }

    /// <summary>
    /// Captures whatever action writes to Console.Error and restores the old writer even if action
    /// throws; tests search the text for the calls that would leave the game.
    /// </summary>
    static string Log(Action action)
    {
        var old = Console.Error;
        var log = new StringWriter();
        Console.SetError(log);
        try { action(); } finally { Console.SetError(old); }
        return log.ToString();
    }

    [Fact]
    public void AlertButtonsRunTheirCallbackOnceAndClosingFromOutsideCancels()
    {
        Packages();
        int ok = 0, cancel = 0;
        SimpleAlertWindow Show(SimpleAlertWindowType type)
        {
            var w = new SimpleAlertWindow("T", "C", type, () => ok++, () => cancel++);
            SingletonData<PopupManager>.Instance.ShowWindow(w);
            return w;
        }

        var a = Show(SimpleAlertWindowType.ConfirmBtn);
        var content = a.mainNode.adapterNode.contentNode;
        // The ConfirmBtn type selects the confirmBtn page, which shows a cancel button next to
        // confirm.
        Assert.Equal("confirmBtn", content.status.selectedPage);
        Assert.True(content.cancelButton.visible);
        Assert.Equal("C", content.contentLabel.text);
        content.confirmButton.FireClick();
        // A second click on the disposed alert must not run the callback again.
        content.confirmButton.FireClick();
        Assert.True(a.isDisposed);
        Assert.Equal((1, 0), (ok, cancel));

        // Cancel runs only the cancel callback.
        Show(SimpleAlertWindowType.ConfirmBtn).CancelButton.FireClick();
        Assert.Equal((1, 1), (ok, cancel));

        var c = Show(SimpleAlertWindowType.OnlyOkBtn);
        Assert.False(c.mainNode.adapterNode.contentNode.cancelButton.visible);
        // With only an OK button, the close button counts as OK, not cancel.
        c.mainNode.adapterNode.contentNode.closeButton.FireClick();
        Assert.Equal((2, 1), (ok, cancel));

        bool removed = false;
        // Closing from outside runs the cancel callback and then the given action, and leaves no
        // window on the root.
        Show(SimpleAlertWindowType.ConfirmBtn).CloseWindowDoEvent(() => removed = true);
        Assert.Equal((2, 2), (ok, cancel));
        Assert.True(removed);
        Assert.Equal(0, GRoot.inst.numChildren);
    }

    [Fact]
    public void RateWindowLowStarsAskForFeedbackMailHighStarsOpenTheReview()
    {
        Packages();
        var rate = new RateWindow();
        SingletonData<PopupManager>.Instance.ShowWindow(rate);
        var inner = rate.mainNode.adapterNode.mainNode;
        // Two stars: the rate button closes the window and opens an alert whose confirm writes a
        // mail request to the error log.
        inner.GetChild("star2").FireClick();
        inner.rateBtn.FireClick();
        Assert.True(rate.isDisposed);
        var alert = Top<SimpleAlertWindow>();
        Assert.NotNull(alert);
        var mail = Log(() => alert.ConfirmButton.FireClick());
        Assert.Contains("Mail", mail);

        rate = new RateWindow();
        SingletonData<PopupManager>.Instance.ShowWindow(rate);
        inner = rate.mainNode.adapterNode.mainNode;
        // Four stars: the rate button opens the review page, logged as OpenURL, and no window
        // remains.
        inner.GetChild("star4").FireClick();
        var url = Log(() => inner.rateBtn.FireClick());
        Assert.Contains("OpenURL", url);
        Assert.Equal(0, GRoot.inst.numChildren);
    }

    [Fact]
    public void GuideHandTurnsLoopsWithItsEffectAndStops()
    {
        Packages();
        UIPackage.AddPackage("GuideUI");
        var guide = GuideGesturesNode.CreateInstance();
        GRoot.inst.AddChild(guide);
        // Each direction sets the gesture type and turns the hand: left to -90 degrees, down to
        // 180.
        guide.PlayLeftAnimation();
        Assert.Equal((GesturesType.Left, -90f), (guide.gesturesType, guide.gesturesNode.rotation));
        guide.PlayDownAnimation();
        Assert.Equal(180f, guide.gesturesNode.rotation);

        guide.PlayAnimation();
        Assert.True(guide.gesturesNode.ani.playing);
        // The effect is playing by 0.7 s and the hand is still playing 1.5 s later, so the
        // animation loops.
        TestGame.Frames(0.7f);
        Assert.True(guide.gesturesNode.effectNode.ani.playing);
        TestGame.Frames(1.5f);
        Assert.True(guide.gesturesNode.ani.playing);

        // Stopping halts both animations and leaves the effect on status index 1.
        guide.PlayStopAni();
        Assert.False(guide.gesturesNode.ani.playing);
        Assert.False(guide.gesturesNode.effectNode.ani.playing);
        Assert.Equal(1, guide.gesturesNode.effectNode.aniStatus.selectedIndex);
    }

    [Fact]
    public void SpeedCellSpendsGoldThenOffersAFreeUpgradeByVideo()
    {
        var scene = Start();
        var data = scene.mainData;
        var cell = Cell(scene, 0);
        // With no gold the cell shows notenough; 100000 gold turns it to unlock.
        Assert.Equal("notenough", cell.node.status.selectedPage);
        Gold(scene, 100000);
        Assert.Equal("unlock", cell.node.status.selectedPage);
        for (int i = 0; i < 3; i++)
        {
            // The cost is read just before each click, as each purchase must charge exactly the
            // current cost.
            double gold = data.getTotalGold, cost = data.fishData.speedCost;
            cell.FireClick();
            Assert.Equal(gold - cost, data.getTotalGold);
        }
        // Three purchases from level 1 reach level 4, where the cell offers the next upgrade by
        // video instead of gold.
        Assert.Equal(4, data.fishData.speedLevel);
        Assert.Equal("adUpgrade", cell.node.status.selectedPage);
        // The purchases' interstitials play out first; the video's reward must still reach the cell.
        TestGame.Frames(10f);
        double before = data.getTotalGold;
        cell.FireClick();
        TestGame.Frames(6f);
        // The video upgrade raises the level to 5 without touching the gold and returns the cell
        // to unlock.
        Assert.Equal(5, data.fishData.speedLevel);
        Assert.Equal(before, data.getTotalGold);
        Assert.Equal("unlock", cell.node.status.selectedPage);
    }

    [Fact]
    public void BuyingTheFirstRazorPutsItOnTheFieldAndPlaysAnInterstitial()
    {
        var scene = Start();
        int shown = 0;
        // Counts interstitials shown from here on; exactly one must follow the purchase.
        MoPubManager.OnInterstitialShownEvent += id => shown++;
        // The second razor cell stays locked until the first razor is bought.
        Assert.Equal("lock", Cell(scene, 3).node.status.selectedPage);
        Gold(scene, 100000);
        int razors = scene.worldNode.GetChildren().OfType<BuoyNode>().Count();
        // Buying the first razor adds one razor node to the world within a second and unlocks cell
        // 3.
        Cell(scene, 2).FireClick();
        TestGame.Frames(1f);
        Assert.Equal(razors + 1, scene.worldNode.GetChildren().OfType<BuoyNode>().Count());
        Assert.Equal("unlock", Cell(scene, 3).node.status.selectedPage);
        Assert.Equal(1, shown);
    }

    [Fact]
    public void ChangeSceneCellUnlocksAtItsLevelAndRebirthMovesToTheNextScene()
    {
        var scene = Start();
        var cell = Cell(scene, 7);
        // Locked with the label Lv:5 and not touchable; reaching level 5 moves it to unlocking.
        Assert.Equal(("lock", "Lv:5"), (cell.node.status.selectedPage, cell.node.lockLabel.text));
        Assert.False(cell.touchable);
        Level(scene.mainData, 5);
        Assert.Equal("unlocking", cell.node.status.selectedPage);
        // The click opens the rebirth window, whose triple button closes it and reloads into
        // event1 as a new scene back at level 1.
        cell.FireClick();
        var rebirth = Top<RebirthWindow>();
        rebirth.mainNode.adapterNode.mainNode.tripleBtn.FireClick();
        Assert.True(rebirth.isDisposed);
        Assert.NotSame(scene, EducationNode.Instance);
        Assert.Equal("event1", SingletonData<SettingManager>.Instance.currentSceneName);
        Assert.Equal(1, EducationNode.Instance.mainData.userData.userLevel);

        // In event2 the cell's name shows ????, and at level 10 a click opens the coming-soon
        // window, which its double button closes.
        SingletonData<PopupManager>.Instance.ReloadEducationScene("event2");
        cell = Cell(EducationNode.Instance, 7);
        Assert.Equal("????", cell.node.nameLabel.text);
        Level(EducationNode.Instance.mainData, 10);
        cell.FireClick();
        Assert.NotNull(Top<ComingSoonWindow>());
        Top<ComingSoonWindow>().mainNode.adapterNode.mainNode.doubleBtn.FireClick();
        Assert.Null(Top<ComingSoonWindow>());
    }

    [Fact]
    public void RemoveAdsCellShowsThePriceAndTheUnpaidStoreRefuses()
    {
        var scene = Start();
        var cell = Cell(scene, 8);
        // Without a signed-in store, the click only opens the localized login alert, and ads stay
        // on.
        Assert.Equal("$ 2.99", cell.node.removeAdPriceLabel.text);
        cell.FireClick();
        var alert = Top<SimpleAlertWindow>();
        Assert.Equal(Common.LocalizedStringForKey("Please login to Google Service to make the purchase", true),
            alert.mainNode.adapterNode.contentNode.contentLabel.text);
        Assert.False(DataHandler<ShopDataHandler>.Instance.adsRemoved);
    }

    [Fact]
    public void SwitchCellConfirmsOnceThenHidesAndShowsTheRazors()
    {
        var scene = Start();
        var cell = Cell(scene, 9);
        // The first click only asks for confirmation; after confirming, each click flips
        // CanShowBuoy and the localized label between off and on, with no popup left.
        cell.FireClick();
        var confirm = Top<SwitchConfirmWindow>();
        confirm.ConfirmButton.FireClick();
        Assert.True(confirm.isDisposed);
        cell.FireClick();
        Assert.Equal((false, Common.LocalizedStringForKey("off", true)), (EduParameter.CanShowBuoy, cell.node.switchLabel.text));
        cell.FireClick();
        Assert.Equal((true, Common.LocalizedStringForKey("on", true)), (EduParameter.CanShowBuoy, cell.node.switchLabel.text));
        Assert.Null(Top<PopupWindowBase>());
    }

    [Fact]
    public void IncomeButtonStartsTheBoostOnceAndEventButtonOpensTheGame()
    {
        var scene = Start();
        var top = scene.topNode;
        // The first click plays a video; six seconds later the boost is running and the prop shows
        // status 1.
        top.outputPropNode.FireClick();
        TestGame.Frames(6f);
        Assert.False(scene.mainData.multipleOutputData.isExpired);
        Assert.Equal(1, top.outputPropNode.status.selectedIndex);
        double end = scene.mainData.multipleOutputData.endTime;
        // A second click while the boost runs must not extend its end time.
        top.outputPropNode.FireClick();
        TestGame.Frames(6f);
        Assert.Equal(end, scene.mainData.multipleOutputData.endTime);

        // The event button opens the event game window; closing it leaves no popup and EducationUI
        // still loaded.
        top.eventNode.FireClick();
        Top<GameInstance3Window>().CloseBtnEvent();
        Assert.Null(Top<PopupWindowBase>());
        Assert.NotNull(UIPackage.GetByName("EducationUI"));
    }

    [Fact]
    public void PropWindowsGrantTheirValuesAndEndTheOffer()
    {
        var scene = Start();
        var data = scene.mainData;
        TestGame.Frames(1f);
        // Moving the NTP offset by the offer interval makes the speed offer appear.
        NTPManger.Instance.offset += data.speedupConfig.interval;
        TestGame.Frames(2f);
        Assert.True(scene.topNode.speedupPropNode.visible);
        scene.topNode.speedupPropNode.FireClick();
        var speedup = Top<SpeedupWindow>();
        // Taking it free closes the window, ends the offer's stay delay and sets the speed
        // multiplier to the no-ad extra.
        speedup.mainNode.freeBtn.FireClick();
        Assert.True(speedup.isDisposed);
        Assert.Equal(0, data.speedupUIData.remainStayDelay);
        Assert.Equal(data.speedupConfig.notAd.extra, data.multipleSpeed);

        double gold = data.getTotalGold;
        scene.topNode.addGoldBtn.FireClick();
        // The ad button grants nothing until the video has played; six seconds later the gold has
        // risen by the ad extra and no popup remains.
        Top<AddGoldWindow>().mainNode.adBtn.FireClick();
        Assert.Equal(gold, data.getTotalGold);
        TestGame.Frames(6f);
        Assert.Equal(gold + data.addGoldConfig.ad.extra, data.getTotalGold);
        Assert.Null(Top<PopupWindowBase>());
    }
}
