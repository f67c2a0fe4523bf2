// Config and data handlers: events (scenes), objects and costs, rewards, shop, strings, notifications.
using System.Collections.Generic;
using UnityEngine;

public class EventConfig
{
    public int UnlockLevel { get; set; }
    public string Key { get; set; }
}

public class EventData
{
    public int id { get; set; }
    public EventConfig config { get; set; }
    public ObjectConfig objectConfig { get; set; }
    public bool isUnlock { get; set; }
}

/// <summary>The scenes from config/events (id 10 is the "coming soon" entry) and which ones are unlocked.</summary>
public class EventDataHandler
{
    const string UnlockKey = "eventUnlocked";

    public List<EventData> events { get; } = new List<EventData>();

    /// <summary>
    /// The first event listed in config is unlocked regardless of saved flags. The check runs
    /// before sorting, so that event is the first in the file, not always the lowest id.
    /// </summary>
    public EventDataHandler()
    {
        foreach (Dictionary<string, object> d in (List<object>)Common.loadConfig("events"))
        {
            var e = new EventData
            {
                id = d.intValue("id"),
                config = new EventConfig
                {
                    UnlockLevel = d.intValue("unlockLevel"),
                    Key = d.stringValue("key"),
                },
            };
            // The object key must exist in config/objects, because GetObjectConfig uses the
            // dictionary indexer.
            e.objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(d.stringValue("objectKey"));
            // Unlock flags are kept per event as "eventUnlocked" plus the id.
            e.isUnlock = events.Count == 0 || Common.BoolFromUserDefaults(UnlockKey + e.id);
            events.Add(e);
        }
        // Sorting by id gives getNextEventData its id order.
        events.Sort((a, b) => a.id.CompareTo(b.id));
    }

    /// <summary>The event after the given one in id order, or null after the last.</summary>
    public EventData getNextEventData(EventData current)
    {
        // A current event not in the list gives index 0, so the first event is returned.
        int i = events.IndexOf(current) + 1;
        return i < events.Count ? events[i] : null;
    }

    public void unlockEventById(int id)
    {
        // The id must belong to a loaded event; the flag is set in memory and in user defaults.
        var e = events.Find(x => x.id == id);
        e.isUnlock = true;
        Common.SetBoolToUserDefaults(true, UnlockKey + id);
    }
}

public class ObjectConfig
{
    public string Title { get; set; }
    public string Desc { get; set; }
    public string Url { get; set; }
    public string ShowUrl { get; set; }
}

public enum ServerErrorCode
{
    Success,
    ConfigNotFound,
    ResourceNotEnough,
}

/// <summary>Names and pictures of things (config/objects, keyed "buoy1", "event1" ...) and the costs (config/costs).</summary>
public class ObjectDataHandler
{
    readonly Dictionary<string, ObjectConfig> _objects = new Dictionary<string, ObjectConfig>();
    /// <summary>
    /// The costs are loaded by the field initializer, before the constructor body reads the
    /// objects.
    /// </summary>
    readonly Dictionary<int, CostConfig> _costs = loadKeyCounts("costs");

    public ObjectDataHandler()
    {
        foreach (var item in (Dictionary<string, object>)Common.loadConfig("objects"))
        {
            var d = (Dictionary<string, object>)item.Value;
            _objects[item.Key] = new ObjectConfig
            {
                Title = d.stringValue("title"),
                Desc = d.stringValue("desc"),
                Url = d.stringValue("url"),
                ShowUrl = d.stringValue("showUrl"),
            };
        }
    }

    /// <summary>Reads a config list of {id, list: [{key, count}]} into CostConfig messages by id.</summary>
    public static Dictionary<int, CostConfig> loadKeyCounts(string name)
    {
        // A later entry with the same id replaces the earlier one.
        var result = new Dictionary<int, CostConfig>();
        foreach (Dictionary<string, object> d in (List<object>)Common.loadConfig(name))
        {
            var c = new CostConfig { Id = d.intValue("id") };
            foreach (Dictionary<string, object> kc in (List<object>)d["list"])
            {
                // Counts are read as doubles and truncated to long, so 2.9 becomes 2.
                c.List.Add(new ObjectKeyCount { Key = kc.stringValue("key"), Count = (long)kc.doubleValue("count") });
            }
            result[c.Id] = c;
        }
        return result;
    }

    public ObjectConfig GetObjectConfig(string key)
    {
        return _objects[key];
    }

    public ObjectConfig GetObjectConfig(string type, int id)
    {
        // The key is the type followed by the id: ("buoy", 1) looks up "buoy1".
        return GetObjectConfig(type + id);
    }

    /// <summary>EmptyCostId costs nothing; otherwise every item must be covered (gold from the current scene).</summary>
    public ServerErrorCode CheckEnough(int costId)
    {
        if (costId == CostConfig.EmptyCostId)
        {
            return ServerErrorCode.Success;
        }
        CostConfig cost;
        if (!_costs.TryGetValue(costId, out cost))
        {
            return ServerErrorCode.ConfigNotFound;
        }
        foreach (var item in cost.List)
        {
            // Only "gold" is counted, from the shared UserData. Any other key counts as 0, so it
            // passes only with a count of 0 or less.
            double have = item.Key == "gold" ? DataHandler<UserDataHandler>.Instance.GameUserData.gold : 0;
            if (have < item.Count)
            {
                return ServerErrorCode.ResourceNotEnough;
            }
        }
        return ServerErrorCode.Success;
    }
}

public class RewardDataHandler
{
    /// <summary>
    /// Rewards use the same id-and-list format as costs.
    /// </summary>
    readonly Dictionary<int, CostConfig> _rewards = ObjectDataHandler.loadKeyCounts("rewards");

    /// <summary>The first item of the reward, or null when the id has none.</summary>
    public ObjectKeyCount GetFirstReward(int rewardId)
    {
        CostConfig reward;
        return _rewards.TryGetValue(rewardId, out reward) ? reward.FirstCost : null;
    }
}

public class ShopLevelRewardConfig
{
    public int Level { get; set; }
    public int RewardId { get; set; }
}

/// <summary>Shop products from config/shop and the bought counts, kept in user defaults.</summary>
public class ShopDataHandler : DataHandler<ShopDataHandler>
{
    const string SaveKey = "shopData";
    public const string RemoveAdsType = "removeAds";

    readonly Dictionary<int, ShopProductConfig> configs = new Dictionary<int, ShopProductConfig>();
    readonly Dictionary<int, ShopProductData> datas = new Dictionary<int, ShopProductData>();

    public ShopDataHandler()
    {
        foreach (Dictionary<string, object> d in (List<object>)Common.loadConfig("shop"))
        {
            var c = new ShopProductConfig();
            c.ReloadConfig(d);
            configs[c.ProductId] = c;
            var data = new ShopProductData();
            data.reloadDataByConfig(c);
            datas[c.ProductId] = data;
        }
        var saved = Common.StringFromUserDefaults(SaveKey);
        if (string.IsNullOrEmpty(saved))
        {
            return;
        }
        foreach (Dictionary<string, object> d in (List<object>)ObjectConvert.jsonDecode(saved))
        {
            var data = new ShopProductData();
            data.reloadDataByData(d, configs);
            datas[data.productId] = data;
        }
    }

    public ShopProductConfig removeAdConfig
    {
        get
        {
            // Returns the first product of the remove-ads type in dictionary order, or null when
            // there is none.
            foreach (var c in configs.Values)
            {
                if (c.Type == RemoveAdsType)
                {
                    return c;
                }
            }
            return null;
        }
    }

    /// <summary>True once the remove-ads product was bought.</summary>
    public bool adsRemoved
    {
        get
        {
            foreach (var d in datas.Values)
            {
                if (d.config.Type == RemoveAdsType && d.currentCount > 0)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>A store purchase that went through: counts the product and saves.</summary>
    public void purchased(string productIdentifier)
    {
        // An unknown identifier changes nothing and saves nothing. A match writes all products'
        // records, not just the one bought.
        foreach (var d in datas.Values)
        {
            if (d.config.ProductIdentifier != productIdentifier)
            {
                continue;
            }
            d.currentCount++;
            var list = new List<object>();
            foreach (var x in datas.Values)
            {
                list.Add(x.toDictionary());
            }
            Common.SetStringToUserDefaults(ObjectConvert.jsonEncode(list), SaveKey);
            return;
        }
    }
}

public class LocalizableDataHandler
{
    public string TimeUnitS => Common.LocalizedStringForKey("TimeUnitS");
}

/// <summary>Local reminders: allowed unless turned off in user defaults; ScheduleLogin records the next one.</summary>
public class NotificationManager
{
    public const string DisabledKey = "NotificationsDisabled";
    public const string LoginKey = "LoginNotificationTime";
    /// <summary>
    /// One day in seconds.
    /// </summary>
    const int LoginDelay = 24 * 3600;

    public bool GetNotificationsAllowed()
    {
        return !Common.BoolFromUserDefaults(DisabledKey);
    }

    public void ScheduleLogin()
    {
        // The reminder time is the NTP time plus one day; here it is only stored and logged.
        int time = NTPManger.Instance.time + LoginDelay;
        Common.SetIntegerToUserDefaults(time, LoginKey);
        Debug.Log("Login reminder at " + time);
    }
}
