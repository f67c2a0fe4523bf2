/*
 * Wraps the config blocks for a razor. BuyoBaseConfig reads three numbers (base, extra, rate) from
 * one block. BuoyConfig reads its id and maxLevel, builds one such block for speed and one for
 * cost, and turns a level into a speed and a cost from them. BuyoEventShowConfig only pairs an
 * event key with a list, unchanged.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Base, growth and rate coefficients read from one config block.
/// </summary>
public class BuyoBaseConfig
{
    /// <summary>
    /// All three numbers are read as doubles from the same block.
    /// </summary>
    public BuyoBaseConfig(Dictionary<string, object> parameters)
    {
        baseValue = parameters.doubleValue("base");
        extraValue = parameters.doubleValue("extra");
        rateValue = parameters.doubleValue("rate");
    }

    public double baseValue { get; private set; }

    public double extraValue { get; private set; }

    public double rateValue { get; private set; }
}

public class BuyoEventShowConfig
{
    /// <summary>
    /// The list is stored as given, not copied.
    /// </summary>
    public BuyoEventShowConfig(string key, List<object> list)
    {
        showList = list;

        eventKey = key;
    }

    public List<object> showList { get; private set; }

    public string eventKey { get; private set; }
}

public class BuoyConfig
{
    public BuoyConfig(Dictionary<string, object> parameters)
    {
        id = parameters.intValue("id");

        maxLevel = parameters.intValue("maxLevel");

        speed = new BuyoBaseConfig(parameters.dictionaryValue("speed"));
        // The cost reads the "speedCost" block, so the "speed" block feeds only the speed.
        cost = new BuyoBaseConfig(parameters.dictionaryValue("speedCost"));
    }

    public int id { get; private set; }

    public int maxLevel { get; private set; }

    public BuyoBaseConfig speed { get; private set; }

    public BuyoBaseConfig cost { get; private set; }

    /// <summary>
    /// Exponential cost: base * extra^level * rate; e.g. 10 * 1.5^2 * 2 = 45.
    /// </summary>
    public double getCost(int level)
    {
        // Unlike the sheep costs in FishData, this result is not floored.
        return cost.baseValue * Math.Pow(cost.extraValue, level) * cost.rateValue;
    }

    /// <summary>
    /// Linear speed from level 1; e.g. base 2, extra 0.5 at level 3 gives 3.
    /// </summary>
    public double getSpeed(int level)
    {
        return speed.baseValue + speed.extraValue * (level - 1);
    }
}
