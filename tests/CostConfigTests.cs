/*
 * Round-trips a CostConfig through protobuf bytes and checks the parsed copy against the original
 * and against its FirstCost entry.
 */
using Google.Protobuf;
using Xunit;

public class CostConfigTests
{
    static CostConfig Cost(int id, params (string key, long count)[] items)
    {
        var c = new CostConfig { Id = id };
        foreach (var (key, count) in items) c.List.Add(new ObjectKeyCount { Key = key, Count = count });
        return c;
    }

    [Fact]
    public void CostWrittenAndParsedKeepsItsValues()
    {
        TestGame.Reset();
        var cost = Cost(3, ("gold", 1500), ("gem", 2));
        var back = CostConfig.Parser.ParseFrom(cost.ToByteArray());
        // Generated protobuf messages compare by field values, so the id and every list entry must
        // survive the round trip.
        Assert.Equal(cost, back);
        Assert.Equal("gold", back.FirstCost.Key);
        Assert.Equal(1500, back.FirstCost.Count);
    }
}
