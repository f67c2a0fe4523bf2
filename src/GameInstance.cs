// The event mini-game's config (Resources/Config/gameInstance.json) and the two windows that end its rounds.
using System;
using System.Collections.Generic;
using System.Text.Json;
using FairyGUI;
using EducationUI;

public class GameInstanceAreaConfig
{
    // Fractions of the field width: the span where items start.
    public float x { get; set; }
    public float y { get; set; }
}

public class GameInstanceWaveCountsConfig
{
    public int type { get; set; }
    public float interval { get; set; }
    public float time { get; set; }
    public float dropRate { get; set; }
    public string area { get; set; }
}

public class GameInstanceWaveConfig
{
    public float interval { get; set; }
    public List<GameInstanceWaveCountsConfig> counts { get; set; }
}

public class GameInstanceWaveListConfig
{
    public int loopIndex { get; set; }
    public List<GameInstanceWaveConfig> list { get; set; }
}

/// <summary>
/// System.Text.Json matches these lower-case property names against the file's keys,
/// case-sensitively by default, so renaming one leaves that value at its default.
/// </summary>
public class GameInstanceConfig
{
    public float gameTime { get; set; }
    public float addTime { get; set; }
    public float addTime1 { get; set; }
    public int baseScore { get; set; }
    public float propTime2 { get; set; }
    public float propTime3 { get; set; }
    public Dictionary<string, GameInstanceAreaConfig> areaConfig { get; set; }
    public GameInstanceWaveListConfig waveConfig { get; set; }
    public GameInstanceWaveListConfig lastWaveConfig { get; set; }
    public GameInstanceWaveListConfig lastWaveConfig1 { get; set; }
}

public class GameInstanceDataHandler : ConfigHandler<GameInstanceDataHandler>
{
    private GameInstanceConfig _instanceConfig;

    public GameInstanceConfig instanceConfig
    {
        get
        {
            if (_instanceConfig == null)
            {
                // Read from the Resources folder and parsed on the first get only, then kept; keys
                // absent from the file leave their properties at 0 or null.
                _instanceConfig = JsonSerializer.Deserialize<GameInstanceConfig>(UnityEngine.Resources.Load<UnityEngine.TextAsset>("Config/gameInstance").text);
            }
            return _instanceConfig;
        }
    }
}

/// <summary>
/// Offers extra time: a rewarded video (or, with ads removed, the button at once) runs onAccept;
/// closing the window (its closeButton) runs onDecline.
/// </summary>
public class GameInstanceAddTimeWindow : PopupWindow<GComponent>
{
    private float _addTime;
    private Action _onAccept;
    private Action _onDecline;

    /// <summary>
    /// PackageName and ResourceName must be set here, because PopupWindow's OnInit builds the view
    /// from them when the window is first shown.
    /// </summary>
    public GameInstanceAddTimeWindow(float addTime, Action onAccept, Action onDecline) : base()
    {
        _addTime = addTime;
        _onAccept = onAccept;
        _onDecline = onDecline;
        this.PackageName = "EducationUI";
        this.ResourceName = "GameInstanceAddTimeNode";
    }

    protected override void OnInit()
    {
        base.OnInit();
        ((GTextField)mainNode.GetChild("timeLabel")).text = "+" + _addTime + ConfigHandler<LocalizableDataHandler>.Instance.TimeUnitS;
        mainNode.GetChild("okBtn").onClick.Add(okBtnEvent);
    }

    // With ads removed, playRewardedVideoAd grants at once.
    private void okBtnEvent()
    {
        EducationNode.Instance.playRewardedVideoAd(playAdResult);
    }

    private void playAdResult(bool rewarded)
    {
        // A false result keeps the window open for another try; once one reward has run, _onAccept
        // is null and any later call does nothing.
        if (!rewarded || _onAccept == null)
        {
            return;
        }
        Action accept = _onAccept;
        // Both callbacks are cleared before CloseAndDispose, so the Dispose override finds no
        // decline to run; accept then runs once, after the window is gone.
        _onAccept = null;
        _onDecline = null;
        CloseAndDispose();
        accept();
    }

    public override void Dispose()
    {
        // Every other way out, the close button or a close from outside, ends here and runs
        // onDecline once after base disposal; clearing first means a repeated Dispose runs
        // nothing.
        Action decline = _onDecline;
        _onAccept = null;
        _onDecline = null;
        base.Dispose();
        if (decline != null)
        {
            decline();
        }
    }
}

/// <summary>
/// Ends a round: grants score x one shearing's gold, uses one play and shows both.
/// </summary>
public class GameInstanceRewardWindow : PopupWindow<GComponent>
{
    private int _score;
    private double _gold;

    public GameInstanceRewardWindow(int score) : base()
    {
        _score = score;
        this.PackageName = "EducationUI";
        this.ResourceName = "GameInstanceRewardNode";
        // Gold is granted and a play used as soon as the window is constructed, not when it is
        // shown: a score of 12 with a fishData.output of 3 grants 36.
        EducationData data = EducationNode.Instance.mainData;
        _gold = score * data.fishData.output;
        data.outputAddGold(_gold, true, true);
        data.useGameIns();
    }

    protected override void OnInit()
    {
        base.OnInit();
        ((GTextField)mainNode.GetChild("scoreLabel")).text = _score.ToString();
        ((GTextField)mainNode.GetChild("goldLabel")).text = _gold.toMPString();
    }
}
