// The data of one scene: gold, level, sheep, razors, boosts, ad props, free upgrades and game plays.
// Rules only: the main screen reads it, sets mainNode and subscribes to its events.
using System;
using System.Collections.Generic;
using EducationUI;

/// <summary>
/// Holds one scene's state and saves it as a single JSON string under "scene_" plus the scene's
/// event key. Because of this, each scene keeps its own gold, levels and boosts.
/// </summary>
public class EducationData
{
    public const int GoldResourceId = 1;
    public const int GameInsResourceId = 2;
    /// <summary>
    /// Seconds since the last save after which changed but unsaved gold is written by update.
    /// </summary>
    const float SaveInterval = 5;

    readonly string _saveKey;
    readonly List<object> _levels;
    readonly int _gameInsMax;
    readonly int _gameInsRefill;
    /// <summary>
    /// The free upgrade records are private; the UI reaches them through the two
    /// AdFreeUpgradeUIData objects that are started with them.
    /// </summary>
    readonly AdFreeUpgradeData _speedupFree = new AdFreeUpgradeData();
    readonly AdFreeUpgradeData _outputFree = new AdFreeUpgradeData();
    /// <summary>
    /// _saveDelay counts seconds since the last save. _dirty marks gold added without an immediate
    /// save.
    /// </summary>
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
    /// <summary>
    /// The gold the UI shows. It can trail userData.gold until addUIGold catches up, and addUIGold
    /// never lifts it above the real gold.
    /// </summary>
    public double shownGold { get; private set; }

    public event OnChangeLevel changeLevelEvent;
    public event OnChangeResource changeResourceEvent;
    public event OnUpgradeBuoy upgradeBuoyEvent;

    /// <summary>
    /// The current scene name must match an event key in config, because the save key and every
    /// saved value hang on that event.
    /// </summary>
    public EducationData()
    {
        var events = DataHandler<EventDataHandler>.Instance;
        string key = SingletonData<SettingManager>.Instance.currentSceneName;
        currentEventData = events.events.Find(e => e.config.Key == key);
        _saveKey = "scene_" + currentEventData.config.Key;
        // Loads the razor switch before anything reads CanShowBuoy.
        EduParameter.load();

        var saved = Common.StringFromUserDefaults(_saveKey);
        // With no save, the dictionary is empty and every value below takes its default: level 1,
        // sheep levels 1, gold and exp 0, and a full play count.
        var d = string.IsNullOrEmpty(saved) ? new Dictionary<string, object>() : (Dictionary<string, object>)ObjectConvert.jsonDecode(saved);

        userData = new UserData
        {
            userLevel = Math.Max(1, d.intValue("level")),
            exp = d.doubleValue("exp"),
            gold = d.doubleValue("gold"),
        };
        // The same UserData object is handed to UserDataHandler, so CheckEnough sees every change
        // to gold made here.
        DataHandler<UserDataHandler>.Instance.GameUserData = userData;
        shownGold = userData.gold;
        _levels = (List<object>)Common.loadConfig("levels");

        fishData = new FishData((Dictionary<string, object>)Common.loadConfig("fish"), Math.Max(1, d.intValue("speedLevel")), Math.Max(1, d.intValue("outputLevel")));

        var buoyConfigs = new Dictionary<int, BuoyConfig>();
        // The razors keep config order. upgradeBuoy relies on this order to pick the next razor to
        // unlock.
        var savedBuoys = listOf(d, "buoys");
        foreach (Dictionary<string, object> c in (List<object>)Common.loadConfig("buoys"))
        {
            var config = new BuoyConfig(c);
            buoyConfigs[config.id] = config;
            var data = new BuoyData();
            // A saved record is matched by id. Razors not in the save start from their config, so
            // a razor added to config later still appears.
            var s = savedBuoys.Find(o => ((Dictionary<string, object>)o).intValue("id") == config.id);
            if (s == null)
            {
                data.reloadDataByConfig(config);
            }
            else
            {
                // The config map passed here holds only the razors read so far, this one included.
                data.reloadDataByData((Dictionary<string, object>)s, buoyConfigs);
            }
            buoyDatas.Add(data);
            if (data.status == BuoyStatus.Unlock)
            {
                unlockBuoyDatas.Add(data);
            }
        }

        var gather = new AdPropConfigGather();
        gather.reloadConfig((Dictionary<string, object>)Common.loadConfig("adProps"));
        outputConfig = gather.outputConfig;
        speedupConfig = gather.speedupConfig;
        addGoldConfig = gather.addGoldConfig;
        // The speedup offer cycles between the speedup and addGold props.
        speedupUIData.startAdProp(new List<AdPropConfig> { speedupConfig, addGoldConfig }, this);
        // A boost block that is absent from the save is handled by MultipleData as no boost.
        multipleOutputData = new MultipleData(d.dictionaryValue("output"));
        multipleSpeedupData = new MultipleData(d.dictionaryValue("speedup"));

        var loops = (Dictionary<string, object>)Common.loadConfig("freeUpgrade");
        var savedFree = listOf(d, "free");
        // Each free upgrade loop finds its saved record by its own id, so the order of the saved
        // list does not matter.
        loadFree(_speedupFree, freeUpgradeUIWithSpeedUpData, listOf(loops, "speedup"), AdFreeUpgradeData.SpeedUpIndexId, savedFree);
        loadFree(_outputFree, freeUpgradeUIWithOutputData, listOf(loops, "output"), AdFreeUpgradeData.OutputIndexId, savedFree);

        var plays = (Dictionary<string, object>)Common.loadConfig("gamePlays");
        _gameInsMax = plays.intValue("maxCount");
        _gameInsRefill = plays.intValue("refillSeconds");
        // A missing count means no save yet, so the plays start full.
        gameInsCount = d.ContainsKey("gameInsCount") ? d.intValue("gameInsCount") : _gameInsMax;
        gameInsUpdataTime = d.intValue("gameInsUpdataTime");
    }

    /// <summary>The event after this scene's, or null after the last.</summary>
    public EventData getNextEventData()
    {
        return DataHandler<EventDataHandler>.Instance.getNextEventData(currentEventData);
    }

    /// <summary>
    /// A missing key gives an empty list, so the Find calls work on a first run.
    /// </summary>
    static List<object> listOf(Dictionary<string, object> d, string key)
    {
        return (List<object>)DictionaryConvert.objectValue(d, key, new List<object>());
    }

    void loadFree(AdFreeUpgradeData data, AdFreeUpgradeUIData ui, List<object> loop, int id, List<object> saved)
    {
        var s = saved.Find(o => ((Dictionary<string, object>)o).intValue("id") == id);
        if (s == null)
        {
            data.reloadDataByConfig(loop, id);
        }
        else
        {
            data.reloadDataByData((Dictionary<string, object>)s, loop, id);
        }
        ui.start(data, this);
    }

    // ---- gold and level
    public double getTotalGold => userData.gold;

    public double exp => userData.exp;

    /// <summary>Exp target of the current level; past the last configured level it stays at the last target.</summary>
    public double levelExp
    {
        get
        {
            // Index is min(level, count) - 1: with 3 targets, level 1 reads target 0 and level 5
            // reads target 2.
            return Convert.ToDouble(_levels[Math.Min(userData.userLevel, _levels.Count) - 1]);
        }
    }

    public bool canLevelUp
    {
        get
        {
            // Levelling up is allowed through the last configured level: with 3 targets, level 3
            // with enough exp can reach level 4, and level 4 can go no further.
            return userData.userLevel <= _levels.Count && userData.exp >= levelExp;
        }
    }

    /// <summary>Sheared gold adds to gold and exp; the shown gold follows now or later through addUIGold.</summary>
    public void outputAddGold(double gold, bool addToShownNow, bool saveNow)
    {
        userData.gold += gold;
        // Exp grows by the gold earned, and spending gold never lowers it.
        userData.exp += gold;
        if (addToShownNow)
        {
            shownGold += gold;
        }
        // Without saveNow the gain is written later by update, within SaveInterval seconds of the
        // last save.
        _dirty = true;
        if (saveNow)
        {
            save();
        }
        raiseChangeResource(GoldResourceId);
    }

    public void addUIGold(double gold)
    {
        shownGold = Math.Min(shownGold + gold, userData.gold);
    }

    public void costGold(double cost)
    {
        // No balance check is made here; shown gold is clamped at zero, and the save is immediate.
        userData.gold -= cost;
        shownGold = Math.Max(0, shownGold - cost);
        save();
        raiseChangeResource(GoldResourceId);
    }

    /// <summary>The caller checks canLevelUp first.</summary>
    public void levelUp()
    {
        // Spare exp carries over: exp 150 against a target of 100 leaves 50 at the new level.
        userData.exp -= levelExp;
        userData.userLevel++;
        save();
        if (changeLevelEvent != null)
        {
            changeLevelEvent(userData.userLevel);
        }
    }

    void raiseChangeResource(int id)
    {
        if (changeResourceEvent != null)
        {
            changeResourceEvent(id);
        }
    }

    // ---- sheep and razors
    // The menu cells are untouchable at max level, so the upgrades below do not check it again.
    public void upgradeFishSpeed()
    {
        // Saved at once; the cost is charged separately by the caller through costGold.
        fishData.speedLevel++;
        save();
    }

    public void upgradeFishOutput()
    {
        fishData.outputLevel++;
        save();
    }

    /// <summary>
    /// Unlocks an Unlocking razor (the next one becomes Unlocking) or raises an unlocked one's level.
    /// The razor cell is untouchable while locked or at max level.
    /// </summary>
    public void upgradeBuoy(BuoyData buoyData)
    {
        if (buoyData.status == BuoyStatus.Unlocking)
        {
            buoyData.unlock();
            unlockBuoyDatas.Add(buoyData);
            // The next razor in config order becomes Unlocking; after the last razor nothing
            // further changes.
            int i = buoyDatas.IndexOf(buoyData) + 1;
            if (i < buoyDatas.Count)
            {
                buoyDatas[i].status = BuoyStatus.Unlocking;
            }
        }
        else
        {
            buoyData.upgradeLevel();
        }
        save();
        if (upgradeBuoyEvent != null)
        {
            upgradeBuoyEvent(buoyData);
        }
    }

    public BuoyUIData getBuoyUIData(BuoyData buoyData)
    {
        return new BuoyUIData(buoyData, this);
    }

    // ---- boosts
    public float multipleOutput => multipleOutputData.isExpired ? 1 : multipleOutputData.extra;

    public float multipleSpeed => multipleSpeedupData.isExpired ? 1 : multipleSpeedupData.extra;

    public void outputAddRemainTime(bool isAd)
    {
        // Ad or non-ad picks the extend block, with its own multiple and duration.
        addRemainTime(multipleOutputData, isAd ? outputConfig.ad : outputConfig.notAd);
    }

    public void speedupAddRemainTime(bool isAd)
    {
        addRemainTime(multipleSpeedupData, isAd ? speedupConfig.ad : speedupConfig.notAd);
    }

    void addRemainTime(MultipleData data, AdPropExtend extend)
    {
        // The boost takes the new multiple, and its time adds to what remains.
        data.start(extend.extra, extend.duration);
        save();
    }

    /// <summary>
    /// The free upgrade records are written only through save(), so callers that change them call
    /// this.
    /// </summary>
    public void saveAdFreeUpgrade()
    {
        save();
    }

    // ---- mini-game plays
    /// <summary>Uses one play (the event button is untouchable with none left); leaving the maximum starts the refill clock.</summary>
    public void useGameIns()
    {
        // The refill clock starts only when a play is taken from a full count. Below the maximum
        // the running clock is kept: with a max of 5 and a refill of 600 s, the first use sets the
        // next refill to now + 600.
        if (gameInsCount >= _gameInsMax)
        {
            gameInsUpdataTime = NTPManger.Instance.time + _gameInsRefill;
        }
        gameInsCount--;
        save();
        raiseChangeResource(GameInsResourceId);
    }

    /// <summary>Each frame: the ad prop cycle, game-play refill and a save every few seconds when changed.</summary>
    public void update(float dt)
    {
        speedupUIData.updateAdProp(dt);

        bool refilled = false;
        // Catches up over several periods after a long absence. With count 2 and now 700 s past
        // the refill time at a refill of 600 s, the count reaches 4 and the next refill is 1200 s
        // after the old time.
        while (gameInsCount < _gameInsMax && NTPManger.Instance.time >= gameInsUpdataTime)
        {
            gameInsCount++;
            gameInsUpdataTime += _gameInsRefill;
            refilled = true;
        }
        if (refilled)
        {
            save();
            raiseChangeResource(GameInsResourceId);
        }

        // The delay grows even when nothing has changed, so a gain made after a long idle spell is
        // saved on the next frame.
        _saveDelay += dt;
        if (_dirty && _saveDelay >= SaveInterval)
        {
            save();
        }
    }

    /// <summary>
    /// The keys written here must match those read in the constructor, or the values return to
    /// their defaults on the next load.
    /// </summary>
    public void save()
    {
        var buoys = new List<object>();
        foreach (var b in buoyDatas)
        {
            buoys.Add(b.toDictionary());
        }
        var d = new Dictionary<string, object>
        {
            ["gold"] = userData.gold,
            ["exp"] = userData.exp,
            ["level"] = userData.userLevel,
            ["speedLevel"] = fishData.speedLevel,
            ["outputLevel"] = fishData.outputLevel,
            ["buoys"] = buoys,
            ["free"] = new List<object> { _speedupFree.toDictionary(), _outputFree.toDictionary() },
            ["output"] = multipleOutputData.toDictionary(),
            ["speedup"] = multipleSpeedupData.toDictionary(),
            ["gameInsCount"] = gameInsCount,
            ["gameInsUpdataTime"] = gameInsUpdataTime,
        };
        Common.SetStringToUserDefaults(ObjectConvert.jsonEncode(d), _saveKey);
        // Clearing both marks restarts the SaveInterval wait after any save, including the
        // immediate ones.
        _dirty = false;
        _saveDelay = 0;
    }
}

/// <summary>The scene's sheep: regrow seconds (speed) and gold a shearing (output) with their level costs.</summary>
public class FishData
{
    readonly BuyoBaseConfig _speed;
    readonly BuyoBaseConfig _speedCost;
    readonly BuyoBaseConfig _output;
    readonly BuyoBaseConfig _outputCost;
    readonly int _speedMaxLevel;
    readonly int _outputMaxLevel;

    /// <summary>
    /// Both levels come from the save and are already at least 1.
    /// </summary>
    public FishData(Dictionary<string, object> config, int speedLevel, int outputLevel)
    {
        _speed = new BuyoBaseConfig(config.dictionaryValue("speed"));
        _speedCost = new BuyoBaseConfig(config.dictionaryValue("speedCost"));
        _output = new BuyoBaseConfig(config.dictionaryValue("output"));
        _outputCost = new BuyoBaseConfig(config.dictionaryValue("outputCost"));
        _speedMaxLevel = config.intValue("speedMaxLevel");
        _outputMaxLevel = config.intValue("outputMaxLevel");
        this.speedLevel = speedLevel;
        this.outputLevel = outputLevel;
    }

    public int speedLevel { get; set; }
    public int outputLevel { get; set; }
    /// <summary>
    /// The levels are never capped here; the UI stops upgrades at these limits.
    /// </summary>
    public bool isSpeedMaxLevel => speedLevel >= _speedMaxLevel;
    public bool isOutputMaxLevel => outputLevel >= _outputMaxLevel;
    // Values grow linearly from level 1 (base + extra * (level - 1)), costs as base * extra^level * rate.
    public double speed => _speed.baseValue + _speed.extraValue * (speedLevel - 1);
    public double output => _output.baseValue + _output.extraValue * (outputLevel - 1);
    public double speedCost => cost(_speedCost, speedLevel);
    public double outputCost => cost(_outputCost, outputLevel);

    /// <summary>
    /// Floored: base 10, extra 1.5, rate 1 at level 3 gives 33.75, floored to 33.
    /// </summary>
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
    public MultipleData(Dictionary<string, object> saved)
    {
        // With no saved block the boost has multiple 1 and ends at time 0.
        extra = saved == null ? 1 : saved.floatValue("extra");
        endTime = saved == null ? 0 : saved.doubleValue("end");
    }

    public float extra { get; private set; }
    public double endTime { get; private set; }
    public bool isExpired => NTPManger.Instance.doubleTime >= endTime;
    public double remainTime => Math.Max(0, endTime - NTPManger.Instance.doubleTime);

    /// <summary>Adds the duration to what remains (or starts now) with the given multiple.</summary>
    public void start(float extra, float duration)
    {
        this.extra = extra;
        // Time already left is kept: 30 s left plus 60 gives 90 s. An expired boost starts from
        // now.
        endTime = Math.Max(endTime, NTPManger.Instance.doubleTime) + duration;
    }

    public Dictionary<string, object> toDictionary()
    {
        return new Dictionary<string, object>
        {
            ["extra"] = (double)extra,
            ["end"] = endTime,
        };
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
    public UserData GameUserData { get; set; }
}

public static class EduParameter
{
    /// <summary>Razor speed config unit in stage pixels a second.</summary>
    public static double BuoySpeedCF { get; } = 100;

    /// <summary>Razors shown and moving; the razor switch (shown by default) keeps it in user defaults.</summary>
    public static bool CanShowBuoy { get; set; } = true;

    /// <summary>
    /// On a first run, the switch is written as on, so razors show by default.
    /// </summary>
    internal static void load()
    {
        if (!UnityEngine.PlayerPrefs.HasKey(MenuCellNode.SwitchKeyName))
        {
            Common.SetBoolToUserDefaults(true, MenuCellNode.SwitchKeyName);
        }
        CanShowBuoy = Common.BoolFromUserDefaults(MenuCellNode.SwitchKeyName);
    }
}

public class SettingManager
{
    const string Key = "currentSceneName";

    /// <summary>
    /// Falls back to "main" when nothing is stored. The setter only writes the name, and
    /// EducationData reads it when it is built.
    /// </summary>
    public string currentSceneName
    {
        get
        {
            var name = Common.StringFromUserDefaults(Key);
            return string.IsNullOrEmpty(name) ? "main" : name;
        }
        set
        {
            Common.SetStringToUserDefaults(value, Key);
        }
    }
}
