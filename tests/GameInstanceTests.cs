/*
 * Drives the event mini-game (GameInstance3) and the falling-items one (GameInstance2) as a player
 * would. The game starts from Main in a stored scene and windows are found on GRoot. Swipes go
 * through Stage touch calls, and time passes through TestGame.Frames. Several tests replace wave
 * tables on the shared GameInstanceConfig before a round opens, so that a known set of items is
 * launched.
 */
using System.Collections.Generic;
using System.Linq;
using CommonUI;
using EducationUI;
using FairyGUI;
using UnityEngine;
using Xunit;

// The two swipe mini-games as the host drives them: clicks, swipes in stage pixels and frames of 1/30 s.
public class GameInstanceTests
{
    const float Frame = 1f / 30f;

    /// <summary>
    /// Stores the scene under currentSceneName before Main exists. It then runs one frame so that
    /// Main's Start runs before EducationNode.Instance is read.
    /// </summary>
    static EducationNode StartGame(string scene = "event1")
    {
        TestGame.Reset();
        Common.SetStringToUserDefaults(scene, "currentSceneName");
        new GameObject("Main").AddComponent<Main>();
        TestGame.Frames(Frame);
        return EducationNode.Instance;
    }

    static T Window<T>() where T : class
    {
        // Returns the last window of that type among GRoot's children, which is the one added most
        // recently, or null when none is open.
        return GRoot.inst.GetChildren().OfType<T>().LastOrDefault();
    }

    static GameInstanceConfig Config
    {
        get { return DataHandler<GameInstanceDataHandler>.Instance.instanceConfig; }
    }

    // A wave table of one wave that launches the given item types at once.
    static GameInstanceWaveListConfig Wave(params int[] types)
    {
        // All the listed items share one wave with interval 0.1 and a per-item interval of 0. Item
        // i uses area "t" + i, so three types get x values of 0.02, 0.29 and 0.56 and y values of
        // 0.07, 0.34 and 0.61.
        var wave = new GameInstanceWaveConfig { interval = 0.1f, counts = new List<GameInstanceWaveCountsConfig>() };
        for (int i = 0; i < types.Length; i++)
        {
            // Spans far enough apart that one swipe meets one item.
            Config.areaConfig["t" + i] = new GameInstanceAreaConfig { x = 0.02f + 0.27f * i, y = 0.07f + 0.27f * i };
            wave.counts.Add(new GameInstanceWaveCountsConfig { type = types[i], interval = 0, time = 2.5f, dropRate = 0.6f, area = "t" + i });
        }
        return new GameInstanceWaveListConfig { loopIndex = 0, list = new List<GameInstanceWaveConfig> { wave } };
    }

    /// <summary>
    /// readRules is how long the rules stay unread, and the end time must still equal gameTime
    /// after it. After the rules tap, 3.1 s pass before the round is handed back.
    /// </summary>
    static GameInstance3MainNode OpenEventGame(EducationNode node, float readRules = 0)
    {
        node.topNode.eventNode.FireClick();
        var game = Window<GameInstance3Window>().mainNode;
        TestGame.Frames(readRules);
        // The clock waits for the tap on the rules.
        Assert.Equal(Config.gameTime, game._curEndTime);
        game.adapterNode.ruleNode.FireClick();
        TestGame.Frames(3.1f);
        return game;
    }

    // Swipes across a launched item's centre, from left to right.
    static void SwipeThrough(GComponent moveNode, GObject item)
    {
        // The item's centre is converted from moveNode coordinates to stage coordinates. The swipe
        // then crosses 120 px: it starts at c.x-60, moves through -30, 0, +30 and +60, and ends at
        // +60.
        Vector2 c = moveNode.LocalToGlobal(item.displayObject.xy + item.size / 2);
        Stage.inst.TouchBegin(c.x - 60, c.y);
        for (int i = 1; i <= 4; i++)
            Stage.inst.TouchMove(c.x - 60 + 30 * i, c.y);
        Stage.inst.TouchEnd(c.x + 60, c.y);
    }

    static List<GameInstance3SheepNode> Flying(GameInstance3MainNode game, int type)
    {
        return game.adapterNode.moveNode.GetChildren().OfType<GameInstance3SheepNode>()
            .Where(s => s.type == type && !s.isCut && s.displayObject.y < game.adapterNode.moveNode.height).ToList();
    }

    [Fact]
    public void EventGameRoundPaysScoreTimesShearingGoldAndUsesOnePlay()
    {
        EducationNode node = StartGame();
        EducationData data = node.mainData;
        int plays = data.gameInsCount;
        GameInstance3MainNode game = OpenEventGame(node, 2f);
        // The main node stays hidden while the round runs and is visible again once the reward
        // window is up.
        Assert.False(node.visible);

        TestGame.Frames(1f);
        GameInstance3SheepNode sheep = Flying(game, 1).First();
        SwipeThrough(game.adapterNode.moveNode, sheep);
        Assert.True(sheep.isCut);
        Assert.Equal(Config.baseScore, game.score);
        Assert.Equal(game.score.ToString(), game.adapterNode.scoreNode.countLabel.text);

        TestGame.Frames(Config.gameTime - 4f);
        Assert.True(game.adapterNode.timeOutLabel1.visible);
        // Twelve more seconds carry the round past its end and bring up the add-time offer.
        // Closing the offer declines it and leads to the reward window.
        TestGame.Frames(12f);
        var addTime = Window<GameInstanceAddTimeWindow>();
        Assert.NotNull(addTime);
        double gold = data.getTotalGold;
        addTime.mainNode.GetChild("closeButton").FireClick();

        var reward = Window<GameInstanceRewardWindow>();
        Assert.True(node.visible);
        Assert.Equal(game.score.ToString(), reward.mainNode.GetChild("scoreLabel").text);
        // Reward gold is the score times fishData.output. For example, a score of 30 with an
        // output of 2 adds 60.
        Assert.Equal(gold + game.score * data.fishData.output, data.getTotalGold);
        reward.mainNode.GetChild("closeButton").FireClick();
        TestGame.Frames(Frame);
        Assert.Null(Window<GameInstance3Window>());
        Assert.True(sheep.sheepNode.isDisposed);        // closing the window releases the items
        Assert.Equal(plays - 1, data.gameInsCount);
    }

    [Fact]
    public void WholeWaveCutIsComboTimeItemsMoveClockAndBombBreaksCombo()
    {
        EducationNode node = StartGame();
        Config.waveConfig = Wave(1, 1, 2);
        GameInstance3MainNode game = OpenEventGame(node);
        TestGame.Frames(0.8f);
        foreach (var sheep in Flying(game, 1))
            SwipeThrough(game.adapterNode.moveNode, sheep);
        Assert.True(game.adapterNode.comboAni.playing);
        // Cutting both type-1 items of one wave starts the combo clip and scores twice baseScore.
        Assert.Equal(2 * Config.baseScore, game.score);

        float before = game._curEndTime;
        SwipeThrough(game.adapterNode.moveNode, Flying(game, 2).First());
        // A type-2 item moves the end time by propTime2 and plays upAni.
        Assert.Equal(before + Config.propTime2, game._curEndTime, 2);
        Assert.True(game.adapterNode.timeNode.upAni.playing);

        Config.waveConfig = Wave(1, 3);
        TestGame.Frames(4f);
        // The combo clip is stopped first, so the check reads its state as left by the next two
        // cuts alone.
        game.adapterNode.comboAni.Stop();
        before = game._curEndTime;
        SwipeThrough(game.adapterNode.moveNode, Flying(game, 3).First());
        Assert.Equal(before + Config.propTime3, game._curEndTime, 2);
        Assert.True(game.adapterNode.timeNode.dropAni.playing);
        SwipeThrough(game.adapterNode.moveNode, Flying(game, 1).First());
        Assert.False(game.adapterNode.comboAni.playing);
    }

    [Fact]
    public void AddTimeOffersAddTimeThenAddTime1ThenEnds()
    {
        EducationNode node = StartGame();
        Config.waveConfig = Wave(1);
        Config.lastWaveConfig = Wave(1, 1);
        Config.lastWaveConfig1 = Wave(1, 1, 1);
        GameInstance3MainNode game = OpenEventGame(node);
        TestGame.Frames(0.5f);
        // With Wave(1) one item flies, and the later tables launch two and then three. The item
        // count tells which table each stretch of the round uses.
        Assert.Single(Flying(game, 1));

        TestGame.Frames(Config.gameTime + 8f);
        var offer = Window<GameInstanceAddTimeWindow>();
        Assert.Contains("+" + Config.addTime, offer.mainNode.GetChild("timeLabel").text);
        offer.mainNode.GetChild("okBtn").FireClick();
        // The ok tap does not close the offer at once; the loop waits up to 300 frames (10 s) for
        // it to close.
        Assert.False(offer.isDisposed);
        for (int i = 0; i < 300 && !offer.isDisposed; i++)
            TestGame.Frames(Frame);
        Assert.Equal(Config.addTime, game._curEndTime);
        Assert.True(game.adapterNode.startAni.playing);
        Assert.Null(Window<GameInstanceRewardWindow>());
        TestGame.Frames(3.6f);
        Assert.Equal(2, Flying(game, 1).Count);

        TestGame.Frames(Config.addTime + 8f);
        offer = Window<GameInstanceAddTimeWindow>();
        Assert.Contains("+" + Config.addTime1, offer.mainNode.GetChild("timeLabel").text);
        // With the remove-ads product bought, the same ok tap closes the second offer at once.
        ShopDataHandler.Instance.purchased(ShopDataHandler.Instance.removeAdConfig.ProductIdentifier);
        offer.mainNode.GetChild("okBtn").FireClick();
        Assert.True(offer.isDisposed);
        TestGame.Frames(3.6f);
        Assert.Equal(3, Flying(game, 1).Count);

        TestGame.Frames(Config.addTime1 + 8f);
        Assert.Null(Window<GameInstanceAddTimeWindow>());
        Assert.NotNull(Window<GameInstanceRewardWindow>());
    }

    [Fact]
    public void FallingItemsGameCountsDownScoresSwipesAndShowsScoreAtEnd()
    {
        EducationNode node = StartGame();
        var window = new GameInstance2Window();
        SingletonData<PopupManager>.Instance.ShowWindow(window);
        GameInstance2AdapterNode adapter = window.mainNode.adapterNode;
        Assert.False(node.visible);

        adapter.ruleNode.FireClick();
        TestGame.Frames(1.5f);
        Assert.Equal("3", adapter.timeLabel.text);
        GameInstance2SheepNode item = null;
        // Polls for up to 600 frames (20 s) for an uncut item whose target is neither main nor
        // event1 and whose y lies between 100 and 1000.
        for (int i = 0; i < 600 && item == null; i++)
        {
            TestGame.Frames(Frame);
            item = adapter.moveNode.GetChildren().OfType<GameInstance2SheepNode>()
                .FirstOrDefault(s => !s.isCut && s.targetName != "main" && s.targetName != "event1" && s.y > 100 && s.y < 1000);
        }
        SwipeThrough(adapter.moveNode, item);
        Assert.True(item.isCut);
        Assert.False(item.sheepNode.holdAni.playing);   // the cut stops the hold clip of a variant other than the scene's
        Assert.NotEqual("分数：0", adapter.scoreLabel.text);

        TestGame.Frames(30f);
        var alert = Window<SimpleAlertWindow>();
        // Substring(3) drops the score label's three-character prefix, so only the number is
        // looked for in the end alert.
        Assert.Contains(adapter.scoreLabel.text.Substring(3), alert.mainNode.adapterNode.contentNode.contentLabel.text);
        alert.CloseBtnEvent();
        window.mainNode.GetChild("closeButton").FireClick();
        Assert.True(node.visible);
        // Closing the window shows the main node again and disposes the items.
        Assert.True(item.sheepNode.isDisposed);
    }
}
