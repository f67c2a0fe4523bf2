/*
 * Tracks each buoy's saved id, level and lock status, and derives its cost and speed from
 * BuoyConfig. BuoyData is loaded from saved values or from config, recomputes cost and speed
 * whenever status or level changes, and writes back through toDictionary. BuoyUIData adds a
 * localized name and description for display.
 */
using System.Collections.Generic;

public class BuoyStatus
{
    public const int None = 0;
    public const int Lock = 1;
    public const int Unlocking = 2;
    public const int Unlock = 3;
}

public class BuoyData
{
    public BuoyConfig config;
    public int status;
    public Dictionary<string, object> cacheData;

    public ObjectConfig objectConfig;

    public BuoyData()
    {
        cacheData = new Dictionary<string, object>();
    }

    public int id { get; private set; }

    public int level { get; private set; }

    public double cost { get; private set; }

    public double speed { get; private set; }

    public bool isMaxLevel
    {
        get
        {
            return level >= config.maxLevel;
        }
    }

    public void reloadDataByData(Dictionary<string, object> parameters, Dictionary<int, BuoyConfig> configs)
    {
        id = parameters.intValue("id");

        // The Dictionary indexer throws KeyNotFoundException when the saved id has no config.
        config = configs[id];

        level = parameters.intValue("level");

        status = parameters.intValue("status");

        updateValue();
    }

    public void reloadDataByConfig(BuoyConfig config)
    {
        this.config = config;

        id = config.id;

        level = 1;

        // New games start buoy 1 as Unlocking and every other buoy as Lock, all at level 1.
        status = (id == 1) ? BuoyStatus.Unlocking : BuoyStatus.Lock;

        updateValue();
    }

    private void updateValue()
    {
        updateProperty();

        objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("buoy", id);
    }

    private void updateProperty()
    {
        // Before unlock, cost is baseValue times rateValue and speed is the level 1 speed; for
        // example, a base of 100 and a rate of 1.5 give 150. After unlock, both come from the
        // current level.
        cost = status != BuoyStatus.Unlock ? config.cost.baseValue * config.cost.rateValue : config.getCost(level);
        speed = status != BuoyStatus.Unlock ? config.getSpeed(1) : config.getSpeed(level);
    }

    public void unlock()
    {
        status = BuoyStatus.Unlock;

        updateProperty();
    }

    public void upgradeLevel()
    {
        // No cap is applied here; isMaxLevel compares level with config.maxLevel.
        level++;
        updateProperty();
    }

    public Dictionary<string, object> toDictionary()
    {
        cacheData["id"] = id;
        cacheData["level"] = level;
        cacheData["status"] = status;
        return cacheData;
    }
}

public class BuoyUIData
{
    private EducationData mainData;

    public BuoyData data;

    private int id;

    public string idString;

    public string name;

    public string desc;

    public ObjectConfig objectConfig;

    public BuoyUIData(BuoyData data, EducationData mainData)
    {
        this.mainData = mainData;

        this.data = data;

        this.id = data.id;

        this.idString = id.ToString();

        // The object config is looked up by a single key such as "buoy3", and name and desc are
        // localized once, here.
        this.objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("buoy" + id);

        this.name = this.objectConfig.Title.LocalizedStringForKey();

        this.desc = this.objectConfig.Desc.LocalizedStringForKey();
    }
}
