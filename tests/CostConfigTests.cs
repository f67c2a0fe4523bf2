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
    public void CostWrittenParsedMergedAndClonedKeepsItsValues()
    {
        TestGame.Reset();
        var cost = Cost(3, ("gold", 1500), ("gem", 2));
        var back = CostConfig.Parser.ParseFrom(cost.ToByteArray());
        Assert.Equal(cost, back);
        Assert.Equal(cost.GetHashCode(), back.GetHashCode());
        Assert.Equal("gold", back.FirstCost.Key);
        Assert.Equal(1500, back.FirstCost.Count);

        var clone = back.Clone();
        Assert.Equal(back, clone);
        clone.List[0].Count = 1;                    // a deep copy: the original keeps its count
        Assert.Equal(1500, back.List[0].Count);
        Assert.NotEqual(back, clone);

        // merging appends the list; a zero id keeps the current id, another id replaces it
        var merged = Cost(3, ("gold", 1500));
        merged.MergeFrom(Cost(0, ("gem", 2)));
        Assert.Equal(cost, merged);
        merged.MergeFrom(Cost(8));
        Assert.Equal(8, merged.Id);
        Assert.Equal(2, merged.List.Count);
    }

    [Fact]
    public void UnknownFieldsSurviveRoundTripAndClone()
    {
        TestGame.Reset();
        // ObjectKeyCount {key "gold", count 5, field 3 = 9}; CostConfig {id 7, list [that], field 5 = 42}
        byte[] inner = { 0x0A, 4, (byte)'g', (byte)'o', (byte)'l', (byte)'d', 0x10, 5, 0x18, 9 };
        var bytes = new System.Collections.Generic.List<byte> { 0x08, 7, 0x12, (byte)inner.Length };
        bytes.AddRange(inner);
        bytes.AddRange(new byte[] { 0x28, 42 });

        var parsed = CostConfig.Parser.ParseFrom(bytes.ToArray());
        Assert.Equal(7, parsed.Id);
        Assert.Equal(5, parsed.FirstCost.Count);
        Assert.Equal(bytes.ToArray(), parsed.ToByteArray());
        Assert.Equal(bytes.ToArray(), parsed.Clone().ToByteArray());
        Assert.NotEqual(Cost(7, ("gold", 5)), parsed);   // unknown fields count in the comparison
    }
}
