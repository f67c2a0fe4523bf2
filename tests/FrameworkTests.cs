using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class FrameworkTests
{
    [Fact]
    public void ConfigValuesReadWithDefaultsForMissingKeysAndIndexes()
    {
        TestGame.Reset();
        var d = (Dictionary<string, object>)ObjectConvert.jsonDecode(
            "{\"n\": 3, \"f\": 2.5, \"s\": \"7\", \"b\": true, \"pos\": [10, 20.5], \"loop\": [3, 5], \"sub\": {}}");
        Assert.Equal(3, d.intValue("n"));
        Assert.Equal(7, d.intValue("s"));
        Assert.Equal(2, d.intValue("f"));                       // whole part
        Assert.Equal(2.5f, d.floatValue("f"));
        Assert.True(d.boolValue("b"));
        Assert.Equal(0, d.intValue("missing"));
        Assert.Equal(4, DictionaryConvert.intValue(d, "missing", 4));
        Assert.Equal(3, DictionaryConvert.intValue(d, "n", 4));
        Assert.False(d.boolValue("missing"));
        Assert.Null(DictionaryConvert.stringValue(d, "missing"));
        Assert.Null(d.dictionaryValue("missing"));
        Assert.True(DictionaryConvert.isEmpty(d.dictionaryValue("sub")));
        Assert.Null(DictionaryConvert.objectValue(new Dictionary<string, string>(), "x", null));
        Assert.Equal(new Vector2(10, 20.5f), ObjectConvert.toVector2(d["pos"]));

        var loop = (List<object>)d["loop"];
        Assert.Equal(5, loop.intValue(1));
        Assert.Equal(0, loop.intValue(2));                      // past the end: 0
        Assert.Null(new List<string> { "a" }.objectValue(1));

        // and back to text
        var again = (Dictionary<string, object>)ObjectConvert.jsonDecode(ObjectConvert.jsonEncode(d));
        Assert.Equal(2.5, again.doubleValue("f"));
        Assert.Equal(3L, again["n"]);
    }

    [Theory]
    [InlineData(999, "999")]
    [InlineData(12.5, "12.5")]
    [InlineData(1000, "1K")]
    [InlineData(1999999, "1.99M")]                             // cut, never rounded up
    [InlineData(1e15, "1000T")]
    [InlineData(-1500, "-1.5K")]
    public void MoneyLabels(double value, string text)
    {
        Assert.Equal(text, value.toMPString());
    }

    [Fact]
    public void ClockFormats()
    {
        Assert.Equal("02:05", DateTimeFormatter.ClockMinute.GetFormatString(125));
        Assert.Equal("62:05", DateTimeFormatter.ClockMinute.GetFormatString(3725));
        Assert.Equal("01:02:05", DateTimeFormatter.ClockHour.GetFormatString(3725));
        Assert.Equal("00:00", DateTimeFormatter.ClockMinute.GetFormatString(-3));
    }

    [Fact]
    public void UserDefaultsSurviveAReloadAndKeepTheUserId()
    {
        TestGame.Reset();
        string id = DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId;
        Assert.False(string.IsNullOrEmpty(id));
        Assert.True(Common.getCustomSwitch("GameMusicSwitch"));              // switches start on
        Assert.Equal(0.5f, ObjectConvert.toFloat(Common.getCustomValue("GameMusicVolume", 0.5f)));
        Common.SetStringToUserDefaults("main", "scene");
        Common.SetBoolToUserDefaults(true, "first");
        Common.setCustomSwitch(false, "GameMusicSwitch");
        Common.setCustomValue(0.25f, "GameMusicVolume");

        // a restarted game: PlayerPrefs read back from its file, singletons made anew
        typeof(PlayerPrefs).GetFields(BindingFlags.NonPublic | BindingFlags.Static)
            .First(f => f.FieldType == typeof(Dictionary<string, object>)).SetValue(null, null);
        typeof(SingletonData<UserBaseDataHandler>).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

        Assert.Equal(id, UserBaseDataHandler.Instance.GameBaseUserData.userId);
        Assert.Equal("main", Common.StringFromUserDefaults("scene"));
        Assert.True(Common.BoolFromUserDefaults("first"));
        Assert.False(Common.getCustomSwitch("GameMusicSwitch"));
        Assert.Equal(0.25f, ObjectConvert.toFloat(Common.getCustomValue("GameMusicVolume", 0.5f)));

        TestGame.Reset();                                                    // cleared: a new user
        Assert.NotEqual(id, UserBaseDataHandler.Instance.GameBaseUserData.userId);
    }

    [Fact]
    public void LocalisedStringsFallBackToTheKey()
    {
        TestGame.Reset();
        var table = (Dictionary<string, object>)Common.LoadConfig("Localizable");
        foreach (var kv in table.Take(1)) Assert.Equal(kv.Value, Common.LocalizedStringForKey(kv.Key, true));
        Assert.Equal("no such key {0}", "no such key {0}".LocalizedStringForKey());
        Assert.Null(Common.LoadConfig("NoSuchConfig"));
    }

    [Fact]
    public void TimerManagerFiresOnceAndRemovesByTheSameMethod()
    {
        TestGame.Reset();
        var counter = new Counter();
        SingletonData<TimerManager>.Instance.Add(0.5f, 1, counter.Hit);
        TestGame.Frames(0.3f);
        Assert.Equal(0, counter.hits);
        TestGame.Frames(1f);
        Assert.Equal(1, counter.hits);

        SingletonData<TimerManager>.Instance.Add(0.5f, 1, counter.Hit);
        SingletonData<TimerManager>.Instance.Remove(counter.Hit);            // another delegate of the same method
        TestGame.Frames(1f);
        Assert.Equal(1, counter.hits);
    }

    [Fact]
    public void NoticesReachObserversOfTheirNameOnly()
    {
        TestGame.Reset();
        var seen = new List<object>();
        GameLib.NotificationCenter.NotificationCenter.Default.AddObserver("NetworkLoading", (s, d) => seen.Add(d));
        GameLib.NotificationCenter.NotificationCenter.Default.Post("NetworkLoading", null, true);
        GameLib.NotificationCenter.NotificationCenter.Default.Post("Other", null, false);
        Assert.Equal(new object[] { true }, seen);
    }

    class Counter
    {
        public int hits;
        public void Hit(object param) { hits++; }
    }
}
