/*
 * Per-player purchase state for one product: its id, how many were bought, and its config. It is
 * loaded either from saved data, looked up in the config map by productId, or fresh from a config
 * with a count of 0. toDictionary writes the id and count back out.
 */
using System.Collections.Generic;

public class ShopProductData
{
    public ShopProductConfig config { get; private set; }
    public int productId { get; private set; }

    public int currentCount;

    private Dictionary<string, object> cacheData;

    /** 从数据库初始化数据
     * 获取购买数量等数据
     */
    public void reloadDataByData(Dictionary<string, object> parameters, Dictionary<int, ShopProductConfig> shopProductConfigs)
    {
        this.productId = DictionaryConvert.intValue(parameters, "productId");
        this.currentCount = DictionaryConvert.intValue(parameters, "currentCount");
        // The indexer throws if the saved productId has no config.
        this.config = shopProductConfigs[this.productId];
        this.updateValue();
    }

    /** 初始化详细配置信息
     */
    public void reloadDataByConfig(ShopProductConfig shopProductConfig)
    {
        this.productId = shopProductConfig.ProductId;
        this.config = shopProductConfig;
        this.currentCount = 0;
        this.updateValue();
    }

    private void updateValue()
    {
        this.cacheData = new Dictionary<string, object>();
    }

    public bool checkReachLimit()
    {
        // A limit of zero or less means unlimited; with a limit of 3, a count of 3 has reached it.
        if (this.config.LimitCount <= 0)
            return false;

        return this.currentCount >= this.config.LimitCount;
    }

    public Dictionary<string, object> toDictionary()
    {
        // cacheData is created by updateValue in both reload methods, so one of them must run
        // first. The same dictionary is returned on each call.
        cacheData["productId"] = this.productId;
        cacheData["currentCount"] = this.currentCount;
        return this.cacheData;
    }
}
