// Stands in for the publisher's analytics SDK (GameSDK.ChannelManager): nothing is sent; each Tracking*
// call is written to stderr with its arguments.
using System;

namespace GameSDK
{
public class ChannelManager
{
    public static ChannelManager Instance { get; } = new ChannelManager();

    static void Log(string name, params object[] args) { Console.Error.WriteLine("[track] " + name + "(" + string.Join(", ", args) + ")"); }

    public void TrackingAdView(string userId, string adType, string currency, int eventId, string adScene) { Log("AdView", userId, adType, currency, eventId, adScene); }
    public void TrackingBuoyUpgradeEvent(string userId, int level, int eventId, int buoyId) { Log("BuoyUpgrade", userId, level, eventId, buoyId); }
    public void TrackingClickButton(string userId, string buttonName, int eventId) { Log("ClickButton", userId, buttonName, eventId); }
    public void TrackingOutputUpgradeEvent(string userId, int level, int eventId) { Log("OutputUpgrade", userId, level, eventId); }
    public void TrackingShowButton(string userId, string buttonName, int eventId) { Log("ShowButton", userId, buttonName, eventId); }
    public void TrackingSpeedUpUpgradeEvent(string userId, int level, int eventId) { Log("SpeedUpUpgrade", userId, level, eventId); }
}
}
