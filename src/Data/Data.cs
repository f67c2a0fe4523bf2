// The data of one scene: gold, level, sheep, razors, boosts, ad props, free upgrades and game plays.
// Rules only: the main screen reads it, sets mainNode and subscribes to its events.
using System;
using System.Collections.Generic;
using EducationUI;

public class EducationData
{
    public const int GoldResourceId = 1;
    public const int GameInsResourceId = 2;
    const float SaveInterval = 5;

    readonly string _saveKey;
    readonly List<object> _levels;
    readonly int _gameInsMax, _gameInsRefill;
    readonly AdFreeUpgradeData _speedupFree = new AdFreeUpgradeData(), _outputFree = new AdFreeUpgradeData();
    float _saveDelay;
    bool _dirty;

    public EducationNode mainNode { get; set; }
    public EventData currentEventData { get; private set; }
    public UserData userData { get; private set; }
    public FishData fishData { get; private set; }
    public FishUIData fishUIData { get; } = new FishUIData();
    public List<BuoyData> buoyDatas { get; } = new List<BuoyData>();
    public List<BuoyData> unlockBuoyDatas { get; } = new List<BuoyData>();
    public AdPropConfig outputConfig { get; private set; }
    public AdPropConfig speedupConfig { get; private set; }
    public AdPropConfig addGoldConfig { get; private set; }
    public AdPropUIData speedupUIData { get; } = new AdPropUIData();
    public AdFreeUpgradeUIData freeUpgradeUIWithSpeedUpData { get; } = new AdFreeUpgradeUIData();
    public AdFreeUpgradeUIData freeUpgradeUIWithOutputData { get; } = new AdFreeUpgradeUIData();
    public MultipleData multipleOutputData { get; private set; }
    public MultipleData multipleSpeedupData { get; private set; }
    public int gameInsCount { get; private set; }
    public int gameInsUpdataTime { get; private set; }
    public double shownGold { get; private set; }

    public event OnChangeLevel changeLevelEvent;
    public event OnChangeResource changeResourceEvent;
    public event OnUpgradeBuoy upgradeBuoyEvent;
    /// <summary>A boost started or ran out; the argument is AdPropConfig.OutputId or SpeedupId.</summary>
    public event OnChangeResource multipleChangeEvent;

    public EducationData()
    {
        var events = DataHandler<EventDataHandler>.Instance;
        string key = SingletonData<SettingManager>.Instance.currentSceneName;
        currentEventData = events.events.Find(e => e.config.Key == key) ?? events.events[0];
        _saveKey = "scene_" + currentEventData.config.Key;
        EduParameter.load();

        var saved = Common.StringFromUserDefaults(_saveKey);
        var d = string.IsNullOrEmpty(saved) ? new Dictionary<string, object>() : (Dictionary<string, object>)ObjectConvert.jsonDecode(saved);

        userData = new UserData { userLevel = Math.Max(1, d.intValue("level")), exp = d.doubleValue("exp"), gold = d.doubleValue("gold") };
        DataHandler<UserDataHandler>.Instance.GameUserData = userData;
        shownGold = userData.gold;
        _levels = (List<object>)Common.loadConfig("levels");

        fishData = new FishData((Dictionary<string, object>)Common.loadConfig("fish"), Math.Max(1, d.intValue("speedLevel")), Math.Max(1, d.intValue("outputLevel")));

        var buoyConfigs = new Dictionary<int, BuoyConfig>();
        var savedBuoys = listOf(d, "buoys");
        foreach (Dictionary<string, object> c in (List<object>)Common.loadConfig("buoys"))
        {
            var config = new BuoyConfig(c);
            buoyConfigs[config.id] = config;
            var data = new BuoyData();
            var s = savedBuoys.Find(o => ((Dictionary<string, object>)o).intValue("id") == config.id);
            if (s == null) data.reloadDataByConfig(config); else data.reloadDataByData((Dictionary<string, object>)s, buoyConfigs);
            buoyDatas.Add(data);
            if (data.status == BuoyStatus.Unlock) unlockBuoyDatas.Add(data);
        }

        var gather = new AdPropConfigGather();
        gather.reloadConfig((Dictionary<string, object>)Common.loadConfig("adProps"));
        outputConfig = gather.outputConfig;
        speedupConfig = gather.speedupConfig;
        addGoldConfig = gather.addGoldConfig;
        speedupUIData.startAdProp(new List<AdPropConfig> { speedupConfig, addGoldConfig }, this);
        multipleOutputData = new MultipleData(d.dictionaryValue("output"));
        multipleSpeedupData = new MultipleData(d.dictionaryValue("speedup"));

        var loops = (Dictionary<string, object>)Common.loadConfig("freeUpgrade");
        var savedFree = listOf(d, "free");
        loadFree(_speedupFree, freeUpgradeUIWithSpeedUpData, listOf(loops, "speedup"), AdFreeUpgradeData.SpeedUpIndexId, savedFree);
        loadFree(_outputFree, freeUpgradeUIWithOutputData, listOf(loops, "output"), AdFreeUpgradeData.OutputIndexId, savedFree);

        var plays = (Dictionary<string, object>)Common.loadConfig("gamePlays");
        _gameInsMax = plays.intValue("maxCount");
        _gameInsRefill = plays.intValue("refillSeconds");
        gameInsCount = d.ContainsKey("gameInsCount") ? d.intValue("gameInsCount") : _gameInsMax;
        gameInsUpdataTime = d.intValue("gameInsUpdataTime");
    }

    /// <summary>The event after this scene's, or null after the last.</summary>
    public EventData getNextEventData()
    {
        return DataHandler<EventDataHandler>.Instance.getNextEventData(currentEventData);
    }

    static List<object> listOf(Dictionary<string, object> d, string key)
    {
        return d != null && d.TryGetValue(key, out var v) && v is List<object> l ? l : new List<object>();
    }

    void loadFree(AdFreeUpgradeData data, AdFreeUpgradeUIData ui, List<object> loop, int id, List<object> saved)
    {
        var s = saved.Find(o => ((Dictionary<string, object>)o).intValue("id") == id);
        if (s == null) data.reloadDataByConfig(loop, id); else data.reloadDataByData((Dictionary<string, object>)s, loop, id);
        ui.start(data, this);
    }

    // ---- gold and level
    public double getTotalGold { get { return userData.gold; } }

    public double exp { get { return userData.exp; } }

    /// <summary>Exp target of the current level; past the last configured level it stays at the last target.</summary>
    public double levelExp { get { return _levels.Count == 0 ? 0 : Convert.ToDouble(_levels[Math.Min(userData.userLevel, _levels.Count) - 1]); } }

    public bool canLevelUp { get { return userData.userLevel <= _levels.Count && userData.exp >= levelExp; } }

    /// <summary>Sheared gold adds to gold and exp; the shown gold follows now or later through addUIGold.</summary>
    public void outputAddGold(double gold, bool addToShownNow, bool saveNow)
    {
        userData.gold += gold;
        userData.exp += gold;
        if (addToShownNow) shownGold += gold;
        _dirty = true;
        if (saveNow) save();
        changeResourceEvent?.Invoke(GoldResourceId);
    }

    public void addUIGold(double gold)
    {
        shownGold = Math.Min(shownGold + gold, userData.gold);
    }

    public void costGold(double cost)
    {
        userData.gold -= cost;
        shownGold = Math.Max(0, shownGold - cost);
        save();
        changeResourceEvent?.Invoke(GoldResourceId);
    }

    public void levelUp()
    {
        if (!canLevelUp) return;
        userData.exp -= levelExp;
        userData.userLevel++;
        save();
        changeLevelEvent?.Invoke(userData.userLevel);
    }

    // ---- sheep and razors
    public void upgradeFishSpeed()
    {
        if (fishData.isSpeedMaxLevel) return;
        fishData.speedLevel++;
        save();
    }

    public void upgradeFishOutput()
    {
        if (fishData.isOutputMaxLevel) return;
        fishData.outputLevel++;
        save();
    }

    /// <summary>Unlocks an Unlocking razor (the next one becomes Unlocking) or raises an unlocked one's level.</summary>
    public void upgradeBuoy(BuoyData buoyData)
    {
        if (buoyData.status == BuoyStatus.Unlocking)
        {
            buoyData.unlock();
            unlockBuoyDatas.Add(buoyData);
            int i = buoyDatas.IndexOf(buoyData) + 1;
            if (i > 0 && i < buoyDatas.Count && buoyDatas[i].status == BuoyStatus.Lock) buoyDatas[i].status = BuoyStatus.Unlocking;
        }
        else if (buoyData.status == BuoyStatus.Unlock && !buoyData.isMaxLevel)
            buoyData.upgradeLevel();
        else
            return;
        save();
        upgradeBuoyEvent?.Invoke(buoyData);
    }

    public BuoyUIData getBuoyUIData(BuoyData buoyData)
    {
        return new BuoyUIData(buoyData, this);
    }

    // ---- boosts
    public float multipleOutput { get { return multipleOutputData.isExpired ? 1 : multipleOutputData.extra; } }

    public float multipleSpeed { get { return multipleSpeedupData.isExpired ? 1 : multipleSpeedupData.extra; } }

    public void outputAddRemainTime(bool isAd)
    {
        addRemainTime(multipleOutputData, isAd ? outputConfig.ad : outputConfig.notAd, AdPropConfig.OutputId);
    }

    public void speedupAddRemainTime(bool isAd)
    {
        addRemainTime(multipleSpeedupData, isAd ? speedupConfig.ad : speedupConfig.notAd, AdPropConfig.SpeedupId);
    }

    void addRemainTime(MultipleData data, AdPropExtend extend, int id)
    {
        data.start(extend.extra, extend.duration);
        save();
        multipleChangeEvent?.Invoke(id);
    }

    public void saveAdFreeUpgrade()
    {
        save();
    }

    // ---- mini-game plays
    /// <summary>Uses one play; leaving the maximum starts the refill clock.</summary>
    public void useGameIns()
    {
        if (gameInsCount <= 0) return;
        if (gameInsCount >= _gameInsMax) gameInsUpdataTime = NTPManger.Instance.time + _gameInsRefill;
        gameInsCount--;
        save();
        changeResourceEvent?.Invoke(GameInsResourceId);
    }

    /// <summary>Each frame: the ad prop cycle, boost expiry, game-play refill and a save every few seconds when changed.</summary>
    public void update(float dt)
    {
        speedupUIData.updateAdProp(dt);
        if (multipleOutputData.checkEnded()) multipleChangeEvent?.Invoke(AdPropConfig.OutputId);
        if (multipleSpeedupData.checkEnded()) multipleChangeEvent?.Invoke(AdPropConfig.SpeedupId);

        bool refilled = false;
        while (gameInsCount < _gameInsMax && NTPManger.Instance.time >= gameInsUpdataTime)
        {
            gameInsCount++;
            gameInsUpdataTime += _gameInsRefill;
            refilled = true;
        }
        if (refilled)
        {
            save();
            changeResourceEvent?.Invoke(GameInsResourceId);
        }

        _saveDelay += dt;
        if (_dirty && _saveDelay >= SaveInterval) save();
    }

    public void save()
    {
        var buoys = new List<object>();
        foreach (var b in buoyDatas) buoys.Add(b.toDictionary());
        var d = new Dictionary<string, object>
        {
            ["gold"] = userData.gold, ["exp"] = userData.exp, ["level"] = userData.userLevel,
            ["speedLevel"] = fishData.speedLevel, ["outputLevel"] = fishData.outputLevel, ["buoys"] = buoys,
            ["free"] = new List<object> { _speedupFree.toDictionary(), _outputFree.toDictionary() },
            ["output"] = multipleOutputData.toDictionary(), ["speedup"] = multipleSpeedupData.toDictionary(),
            ["gameInsCount"] = gameInsCount, ["gameInsUpdataTime"] = gameInsUpdataTime,
        };
        Common.SetStringToUserDefaults(ObjectConvert.jsonEncode(d), _saveKey);
        _dirty = false;
        _saveDelay = 0;
    }
}

/// <summary>The scene's sheep: regrow seconds (speed) and gold a shearing (output) with their level costs.</summary>
public class FishData
{
    readonly BuyoBaseConfig _speed, _speedCost, _output, _outputCost;
    readonly int _speedMaxLevel, _outputMaxLevel;

    public FishData(Dictionary<string, object> config, int speedLevel, int outputLevel)
    {
        _speed = new BuyoBaseConfig(config.dictionaryValue("speed"));
        _speedCost = new BuyoBaseConfig(config.dictionaryValue("speedCost"));
        _output = new BuyoBaseConfig(config.dictionaryValue("output"));
        _outputCost = new BuyoBaseConfig(config.dictionaryValue("outputCost"));
        _speedMaxLevel = config.intValue("speedMaxLevel");
        _outputMaxLevel = config.intValue("outputMaxLevel");
        this.speedLevel = Math.Min(speedLevel, _speedMaxLevel);
        this.outputLevel = Math.Min(outputLevel, _outputMaxLevel);
    }

    public int speedLevel { get; set; }
    public int outputLevel { get; set; }
    public bool isSpeedMaxLevel { get { return speedLevel >= _speedMaxLevel; } }
    public bool isOutputMaxLevel { get { return outputLevel >= _outputMaxLevel; } }
    // Values grow linearly from level 1 (base + extra * (level - 1)), costs as base * extra^level * rate.
    public double speed { get { return _speed.baseValue + _speed.extraValue * (speedLevel - 1); } }
    public double output { get { return _output.baseValue + _output.extraValue * (outputLevel - 1); } }
    public double speedCost { get { return cost(_speedCost, speedLevel); } }
    public double outputCost { get { return cost(_outputCost, outputLevel); } }

    static double cost(BuyoBaseConfig c, int level)
    {
        return Math.Floor(c.baseValue * Math.Pow(c.extraValue, level) * c.rateValue);
    }
}

/// <summary>Sheep view data; the sheep look comes from the scene name.</summary>
public class FishUIData
{
}

/// <summary>A boost: its multiple while it runs and its end on the NTP clock.</summary>
public class MultipleData
{
    bool _running;

    public MultipleData(Dictionary<string, object> saved)
    {
        extra = saved == null ? 1 : saved.floatValue("extra");
        endTime = saved == null ? 0 : saved.doubleValue("end");
        _running = !isExpired;
    }

    public float extra { get; private set; }
    public double endTime { get; private set; }
    public bool isExpired { get { return NTPManger.Instance.doubleTime >= endTime; } }
    public double remainTime { get { return Math.Max(0, endTime - NTPManger.Instance.doubleTime); } }

    /// <summary>Adds the duration to what remains (or starts now) with the given multiple.</summary>
    public void start(float extra, float duration)
    {
        this.extra = extra;
        endTime = Math.Max(endTime, NTPManger.Instance.doubleTime) + duration;
        _running = true;
    }

    /// <summary>True once, on the first check after the boost ran out.</summary>
    public bool checkEnded()
    {
        if (!_running || !isExpired) return false;
        _running = false;
        return true;
    }

    public Dictionary<string, object> toDictionary()
    {
        return new Dictionary<string, object> { ["extra"] = (double)extra, ["end"] = endTime };
    }
}

/// <summary>The player's level, exp and gold in the current scene (one record serves EducationData and UserDataHandler).</summary>
public class UserData
{
    public int userLevel { get; set; }
    public double exp { get; set; }
    public double gold { get; set; }
}

public class UserDataHandler
{
    public UserData GameUserData { get; set; } = new UserData { userLevel = 1 };
}

public static class EduParameter
{
    /// <summary>Razor speed config unit in stage pixels a second.</summary>
    public static double BuoySpeedCF { get; } = 100;

    /// <summary>Razors shown and moving; the razor switch (shown by default) keeps it in user defaults.</summary>
    public static bool CanShowBuoy { get; set; } = true;

    internal static void load()
    {
        if (!UnityEngine.PlayerPrefs.HasKey(MenuCellNode.SwitchKeyName)) Common.SetBoolToUserDefaults(true, MenuCellNode.SwitchKeyName);
        CanShowBuoy = Common.BoolFromUserDefaults(MenuCellNode.SwitchKeyName);
    }
}

public class SettingManager
{
    const string Key = "currentSceneName";

    public string currentSceneName
    {
        get
        {
            var name = Common.StringFromUserDefaults(Key);
            return string.IsNullOrEmpty(name) ? "main" : name;
        }
        set { Common.SetStringToUserDefaults(value, Key); }
    }
}
