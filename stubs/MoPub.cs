using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using Spine;
using Spine.Unity;
using DG.Tweening;
using ClockStone;
using UnityEngine.Purchasing;
// ==== MoPubAndroid
public class MoPubAndroid
{
    public static bool HasRewardedVideo(string adUnitId) { throw new System.NotImplementedException(); }
    public static void EnableLocationSupport(bool enabled) { throw new System.NotImplementedException(); }
    public static void InitializeSdk(MoPubBase.SdkConfiguration config) { throw new System.NotImplementedException(); }
    public static void LoadRewardedVideoPluginsForAdUnits(string[] adUnitIds) { throw new System.NotImplementedException(); }
    public static void RequestInterstitialAd(string adUnitId, string keywords, string userDataKeywords) { throw new System.NotImplementedException(); }
    public static void RequestRewardedVideo(string adUnitId) { throw new System.NotImplementedException(); }
    public static void ShowInterstitialAd(string adUnitId) { throw new System.NotImplementedException(); }
    public static void ShowRewardedVideo(string adUnitId, string customData) { throw new System.NotImplementedException(); }
}

// ==== MoPubBase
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

// ==== MoPubManager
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
}

