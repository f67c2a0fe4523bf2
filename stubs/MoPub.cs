// Stands in for the MoPub ads SDK (MoPubManager's callback events, MoPubAndroid's calls, MoPubBase's
// config types). No network: InitializeSdk answers with OnSdkInitializedEvent; a request is filled (or,
// while `MoPubAndroid.noFill` is set, fails) a moment later; a shown ad plays for a few seconds and then
// rewards and closes (rewarded) or is dismissed (interstitial). Answers come through FairyGUI Timers,
// so they arrive on later frames of the frame loop.
using System;
using System.Collections.Generic;
using FairyGUI;

public class MoPubAndroid
{
    /// <summary>Set by tests: every request then fails as "no fill".</summary>
    public static bool noFill;

    public static bool HasRewardedVideo(string adUnitId) { return MoPubManager.ready.Contains(adUnitId); }
    public static void EnableLocationSupport(bool enabled) { }
    public static void InitializeSdk(MoPubBase.SdkConfiguration config) { MoPubManager.Later(MoPubManager.AnswerSeconds, () => MoPubManager.SdkInitialized(config.AdUnitId)); }
    public static void LoadRewardedVideoPluginsForAdUnits(string[] adUnitIds) { }
    public static void RequestInterstitialAd(string adUnitId, string keywords, string userDataKeywords) { MoPubManager.Request(adUnitId, false); }
    public static void RequestRewardedVideo(string adUnitId) { MoPubManager.Request(adUnitId, true); }
    public static void ShowInterstitialAd(string adUnitId) { MoPubManager.Show(adUnitId, false); }
    public static void ShowRewardedVideo(string adUnitId, string customData) { MoPubManager.Show(adUnitId, true); }
}

public class MoPubBase
{
    public enum LogLevel { MPLogLevelNone, MPLogLevelDebug }
    public class MediatedNetwork { }
    public class SdkConfiguration
    {
        public string AdUnitId;
        public LogLevel LogLevel;
        public MediatedNetwork[] MediatedNetworks;
    }
    public class SupportedNetwork
    {
        public class AdMob : MediatedNetwork { }
        public class AppLovin : MediatedNetwork { }
        public class Facebook : MediatedNetwork { }
        public class Unity : MediatedNetwork { }
        public class Vungle : MediatedNetwork { }
    }
}

public class MoPubManager
{
    public static event Action<string, string, float> OnRewardedVideoReceivedRewardEvent;
    public static event Action<string, string> OnInterstitialFailedEvent;
    public static event Action<string, string> OnRewardedVideoFailedEvent;
    public static event Action<string, string> OnRewardedVideoFailedToPlayEvent;
    public static event Action<string> OnInterstitialClickedEvent;
    public static event Action<string> OnInterstitialDismissedEvent;
    public static event Action<string> OnInterstitialExpiredEvent;
    public static event Action<string> OnInterstitialLoadedEvent;
    public static event Action<string> OnInterstitialShownEvent;
    public static event Action<string> OnRewardedVideoClickedEvent;
    public static event Action<string> OnRewardedVideoClosedEvent;
    public static event Action<string> OnRewardedVideoExpiredEvent;
    public static event Action<string> OnRewardedVideoLeavingApplicationEvent;
    public static event Action<string> OnRewardedVideoLoadedEvent;
    public static event Action<string> OnRewardedVideoShownEvent;
    public static event Action<string> OnSdkInitializedEvent;

    internal const float AnswerSeconds = 0.2f, PlaySeconds = 3f;
    // Ad units holding a loaded ad that was not shown yet.
    internal static readonly HashSet<string> ready = new HashSet<string>();

    /// <summary>Test reset: drops every listener, loaded ad and the no-fill switch.</summary>
    public static void Reset()
    {
        foreach (var f in typeof(MoPubManager).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
        ready.Clear();
        MoPubAndroid.noFill = false;
    }

    /// <summary>Set by tests: the unit's loaded interstitial expires, as the SDK reports after a while unshown.</summary>
    public static void ExpireInterstitial(string adUnitId)
    {
        ready.Remove(adUnitId);
        OnInterstitialExpiredEvent?.Invoke(adUnitId);
    }

    internal static void Later(float seconds, Action action) { Timers.inst.Add(seconds, 1, _ => action()); }

    internal static void SdkInitialized(string adUnitId) { OnSdkInitializedEvent?.Invoke(adUnitId); }

    internal static void Request(string adUnitId, bool rewarded)
    {
        Later(AnswerSeconds, () =>
        {
            if (MoPubAndroid.noFill)
            {
                ready.Remove(adUnitId);
                if (rewarded) OnRewardedVideoFailedEvent?.Invoke(adUnitId, "NO_FILL");
                else OnInterstitialFailedEvent?.Invoke(adUnitId, "NO_FILL");
                return;
            }
            ready.Add(adUnitId);
            if (rewarded) OnRewardedVideoLoadedEvent?.Invoke(adUnitId);
            else OnInterstitialLoadedEvent?.Invoke(adUnitId);
        });
    }

    internal static void Show(string adUnitId, bool rewarded)
    {
        if (!ready.Remove(adUnitId))
        {
            Later(AnswerSeconds, () =>
            {
                if (rewarded) OnRewardedVideoFailedToPlayEvent?.Invoke(adUnitId, "NO_AD_READY");
                else OnInterstitialFailedEvent?.Invoke(adUnitId, "NO_AD_READY");
            });
            return;
        }
        Later(AnswerSeconds, () =>
        {
            if (rewarded) OnRewardedVideoShownEvent?.Invoke(adUnitId);
            else OnInterstitialShownEvent?.Invoke(adUnitId);
        });
        Later(AnswerSeconds + PlaySeconds, () =>
        {
            if (!rewarded) { OnInterstitialDismissedEvent?.Invoke(adUnitId); return; }
            OnRewardedVideoReceivedRewardEvent?.Invoke(adUnitId, "reward", 1f);
            OnRewardedVideoClosedEvent?.Invoke(adUnitId);
        });
    }
}
