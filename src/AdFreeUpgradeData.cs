/*
 * Holds one counter's saved progress: a position in loopList, upgrades counted toward the current
 * target and whether the reward is active. It is loaded from saved values or reset to zero from
 * config, and written back by toDictionary.
 */
using System.Collections.Generic;

public class AdFreeUpgradeData
{
    public int loopIndex;

    public int upgradeCount;

    public bool isEffect;

    public const int SpeedUpIndexId = 1;

    public const int OutputIndexId = 2;

    public int id;

    public List<object> loopList;

    public Dictionary<string, object> cacheData;

    public AdFreeUpgradeData()
    {
        cacheData = new Dictionary<string, object>();
    }

    public void reloadDataByData(Dictionary<string, object> parameters, List<object> loopList, int id)
    {
        this.id = id;
        this.loopList = loopList;
        loopIndex = parameters.intValue("loopIndex");
        upgradeCount = parameters.intValue("upgradeCount");
        isEffect = parameters.boolValue("isEffect");
    }

    public void reloadDataByConfig(List<object> loopList, int id)
    {
        this.id = id;
        this.loopList = loopList;
        loopIndex = 0;
        upgradeCount = 0;
        isEffect = false;
    }

    /// <summary>
    /// Returns the same cacheData instance on each call, so a later call overwrites an earlier
    /// result.
    /// </summary>
    public Dictionary<string, object> toDictionary()
    {
        cacheData["id"] = id;

        cacheData["loopIndex"] = loopIndex;
        cacheData["upgradeCount"] = upgradeCount;
        cacheData["isEffect"] = isEffect;

        return cacheData;
    }
}
