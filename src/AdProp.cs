/*
 * Turns a config dictionary into three AdPropConfig entries read from the "output", "speedup" and
 * "addGold" sections. Each AdPropConfig reads its id, interval and stayTime, plus two AdPropExtend
 * values, one from "notAd" and one from "ad", each with a duration and an extra. Every level keeps
 * the dictionary it was given.
 */
using System.Collections.Generic;

public class AdPropConfigGather
{
    public AdPropConfig outputConfig;

    public AdPropConfig speedupConfig;

    public AdPropConfig addGoldConfig;

    public AdPropConfigGather()
    {
    }

    public Dictionary<string, object> Config { get; private set; }

    public void reloadConfig(Dictionary<string, object> config)
    {
        Config = config;

        Dictionary<string, object> dictionE = config.dictionaryValue("output");

        outputConfig = new AdPropConfig();
        outputConfig.reloadConfig(dictionE);

        Dictionary<string, object> dictionS = config.dictionaryValue("speedup");

        speedupConfig = new AdPropConfig();
        speedupConfig.reloadConfig(dictionS);

        Dictionary<string, object> dictionG = config.dictionaryValue("addGold");

        addGoldConfig = new AdPropConfig();
        addGoldConfig.reloadConfig(dictionG);
    }
}

public class AdPropExtend
{
    public float duration;

    public float extra;

    public Dictionary<string, object> config;

    public AdPropExtend()
    {
    }

    public void reloadConfig(Dictionary<string, object> config)
    {
        this.config = config;

        this.duration = this.config.floatValue("duration");
        this.extra = this.config.floatValue("extra");
    }
}

public class AdPropConfig
{
    /// <summary>
    /// These ids are compared in AdPropUIData.updateAdProp, where AddGold and SpeedupId entries get
    /// extra checks before they appear.
    /// </summary>
    public const int OutputId = 1;

    public const int SpeedupId = 2;

    public const int AddGold = 3;

    public Dictionary<string, object> config;

    public AdPropExtend notAd;

    public AdPropExtend ad;

    public int id;

    /// <summary>
    /// Seconds AdPropUIData waits in Prepare before showing this prop; stayTime is how long it then
    /// stays, and a value of -1 or below keeps it until it is closed.
    /// </summary>
    public float interval;

    public float stayTime;

    public AdPropConfig()
    {
    }

    public void reloadConfig(Dictionary<string, object> config)
    {
        this.config = config;

        id = this.config.intValue("id");

        Dictionary<string, object> noDictionary = this.config.dictionaryValue("notAd");

        notAd = new AdPropExtend();
        notAd.reloadConfig(noDictionary);

        Dictionary<string, object> dictionary = this.config.dictionaryValue("ad");

        ad = new AdPropExtend();
        ad.reloadConfig(dictionary);

        interval = this.config.floatValue("interval");

        stayTime = this.config.floatValue("stayTime");
    }
}
