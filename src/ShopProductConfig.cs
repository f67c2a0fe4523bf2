/*
 * Holds one shop product read from a config dictionary by ReloadConfig, along with computed
 * lookups. These cover the cost check through ObjectDataHandler, a reward id that is either fixed
 * or chosen by user level, and the first reward item through RewardDataHandler. The computed
 * properties are re-evaluated on every read.
 */
using System.Collections.Generic;

public class ShopProductConfig
{
    public ShopProductConfig() { }

    /////////////////////////////////////////////////////////////////////////
    /// property
    /////////////////////////////////////////////////////////////////////////
    public Dictionary<string, object> Config { get; private set; }
    public int ProductId { get; private set; }
    public string Type { get; private set; }
    public int Order { get; private set; }
    public bool Visible { get; private set; }
    public int CostId { get; private set; }
    public int RewardId { get; private set; }
    public string Title { get; private set; }
    public string Desc { get; private set; }
    public float Price { get; private set; }
    public string Url { get; private set; }
    public UnityEngine.Purchasing.ProductType ProductType { get; private set; }
    public string ProductIdentifier { get; private set; }
    public float Bonus { get; private set; }
    public bool IsHot { get; private set; }
    public int LimitCount { get; private set; }
    public Dictionary<int, ShopLevelRewardConfig> LevelRewards { get; private set; }

    /// <summary>
    /// 取得花费的资源是否足够
    /// </summary>
    public ServerErrorCode CheckResourceEnough
    {
        // Returns the error code ObjectDataHandler gives for CostId.
        get
        {
            return ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(CostId);
        }
    }

    /// <summary>
    /// 取得奖励Id
    /// </summary>
    public int LevelRewardId
    {
        get
        {
            // A non-zero RewardId always wins over the level table.
            if (RewardId != 0)
                return RewardId;

            // Otherwise the entry keyed by the player's current level is used; if there is none,
            // the result is 0.
            ShopLevelRewardConfig config = GetLevelReward(DataHandler<UserDataHandler>.Instance.GameUserData.userLevel);
            if (ObjectConvert.isNull(config))
                return 0;

            return config.RewardId;
        }
    }

    /// <summary>
    /// 取得奖励物品和数目
    /// </summary>
    public ObjectKeyCount RewardKeyCount
    {
        get
        {
            // Uses LevelRewardId, so products with a zero RewardId give a reward that depends on
            // level.
            return ConfigHandler<RewardDataHandler>.Instance.GetFirstReward(LevelRewardId);
        }
    }

    /////////////////////////////////////////////////////////////////////////
    /// public function
    /////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// 根据用户等级来取对应的礼包
    /// </summary>
    public ShopLevelRewardConfig GetLevelReward(int level)
    {
        return DictionaryConvert.objectValue(this.LevelRewards, level, default(ShopLevelRewardConfig));
    }

    public void ReloadConfig(Dictionary<string, object> config)
    {
        this.Config = config;
        this.ProductId = DictionaryConvert.intValue(this.Config, "productId");
        this.Type = DictionaryConvert.stringValue(this.Config, "type");
        this.Order = DictionaryConvert.intValue(this.Config, "order");
        this.Visible = DictionaryConvert.boolValue(this.Config, "visible");
        this.CostId = DictionaryConvert.intValue(this.Config, "costId");
        this.RewardId = DictionaryConvert.intValue(this.Config, "rewardId");
        this.Title = DictionaryConvert.stringValue(this.Config, "title");
        this.Desc = DictionaryConvert.stringValue(this.Config, "desc");
        this.Price = DictionaryConvert.floatValue(this.Config, "price");
        this.Url = DictionaryConvert.stringValue(this.Config, "url");
        this.Bonus = DictionaryConvert.floatValue(this.Config, "bonus");
        this.IsHot = DictionaryConvert.boolValue(this.Config, "isHot");
        this.LimitCount = DictionaryConvert.intValue(this.Config, "limitCount");
        this.ProductIdentifier = DictionaryConvert.stringValue(this.Config, "productIdentifier");
        // productType is stored as an int and cast to the Unity IAP ProductType enum.
        this.ProductType = (UnityEngine.Purchasing.ProductType)DictionaryConvert.intValue(this.Config, "productType");
        // Created before the empty check, so LevelRewards is never null after a reload and drops
        // entries from any earlier reload.
        this.LevelRewards = new Dictionary<int, ShopLevelRewardConfig>();

        Dictionary<string, object> levelRewards = DictionaryConvert.dictionaryValue(this.Config, "levelRewards");
        if (DictionaryConvert.isEmpty(levelRewards))
            return;

        // Keys are levels and values are reward ids; for example, {"5": 1002} maps level 5 to
        // reward 1002. Add throws if two keys convert to the same level.
        foreach (var item in levelRewards)
        {
            ShopLevelRewardConfig data = new ShopLevelRewardConfig();
            data.Level = ObjectConvert.toInt(item.Key);
            data.RewardId = ObjectConvert.toInt(item.Value);

            this.LevelRewards.Add(data.Level, data);
        }
    }
}
