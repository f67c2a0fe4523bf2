using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Ads through AdsManager with the SDK stand-in as the current (MoPub) network.
public class AdsTests
{
    /// <summary>
    /// Holds the bools posted under NetworkLoading, in order. xUnit builds a new AdsTests for each
    /// test, so the list starts empty every time.
    /// </summary>
    readonly List<bool> loading = new List<bool>();

    /// <summary>
    /// Reset comes first so that the no-fill flag and the observer are set on a fresh game. Both
    /// are in place before the manager singleton is fetched.
    /// </summary>
    AdsManager Start(bool noFill = false)
    {
        TestGame.Reset();
        MoPubAndroid.noFill = noFill;
        GameLib.NotificationCenter.NotificationCenter.Default.AddObserver("NetworkLoading", (sender, data) => loading.Add((bool)data));
        return SingletonData<AdsManager>.Instance;
    }

    [Fact]
    public void OnInitLoadsBothNetworks()
    {
        var ads = Start();
        TestGame.Frames(1);
        foreach (var key in new[] { AdvertisersName.Test, AdvertisersName.Mopub })
        {
            Assert.True(ads.GetCacheData(key).rewardedVideoAd.HasVideoAd);
            Assert.True(ads.GetCacheData(key).interstitialAd.HasVideoAd);
        }
    }

    [Fact]
    public void RewardedVideoPlaysThenRewards()
    {
        var ads = Start();
        TestGame.Frames(1);
        var seen = new List<string>();
        ads.playAdResultEvent += (type, ok) => seen.Add(type + " " + ok);
        Assert.True(ads.ShowRewardedVideoAd(ok => seen.Add("cb " + ok)));
        TestGame.Frames(2);
        // After Frames(2) nothing has arrived yet. After two more, the result event comes first
        // and the caller's callback after it.
        Assert.Empty(seen);
        TestGame.Frames(2);
        Assert.Equal(new[] { "RewardVideo True", "cb True" }, seen);
        TestGame.Frames(1);
        Assert.True(ads.HasRewardedVideoAd); // the used ad was replaced by a new load
    }

    [Fact]
    public void InterstitialShowsAndIsDismissed()
    {
        var ads = Start();
        TestGame.Frames(1);
        MoPubManager.ExpireInterstitial(ads.currentNetwork.interstitialAd.placementId); // an expired ad is loaded again
        TestGame.Frames(1);
        bool? result = null;
        Assert.True(ads.ShowInterstitialAd(ok => result = ok));
        Assert.False(ads.ShowInterstitialAd()); // one at a time
        TestGame.Frames(4);
        Assert.True(result);
        Assert.Equal(AdsPlayStatus.Rewarded, ads.currentNetwork.interstitialAd.playStatus);
        TestGame.Frames(1);
        Assert.True(ads.currentNetwork.interstitialAd.HasVideoAd);
    }

    [Fact]
    public void NoFillShowWaitsFiveSecondsRetryingThenFails()
    {
        var ads = Start(noFill: true);
        int failures = 0;
        MoPubManager.OnRewardedVideoFailedEvent += (id, error) => failures++;
        TestGame.Frames(1);
        bool? result = null;
        Assert.False(ads.ShowRewardedVideoAd(ok => result = ok));
        Assert.Equal(new[] { true }, loading);
        // The count restarts here so that only failures during the wait are checked: at least 15
        // answers must arrive within 4.8 s.
        failures = 0;
        TestGame.Frames(4.8f);
        Assert.Null(result);
        Assert.True(failures >= 15); // a new request after each answer
        TestGame.Frames(0.4f);
        // At 5.2 s in total the wait ends: loading is posted false and the callback gets false.
        Assert.Equal(new[] { true, false }, loading);
        Assert.False(result);
    }

    [Fact]
    public void AdLoadedWhileWaitingIsShownAtOnce()
    {
        var ads = Start(noFill: true);
        TestGame.Frames(1);
        bool? result = null;
        ads.ShowRewardedVideoAd(ok => result = ok);
        TestGame.Frames(1);
        MoPubAndroid.noFill = false;
        TestGame.Frames(0.3f);
        // Within 0.3 s of fills resuming, the wait ends and the ad goes straight to Show.
        Assert.Equal(new[] { true, false }, loading);
        Assert.Equal(AdsPlayStatus.Show, ads.currentNetwork.rewardedVideoAd.playStatus);
        TestGame.Frames(6); // the 5 s timeout was cancelled: it does not fail the ad
        Assert.True(result);
    }

    [Fact]
    public void FailedBackgroundLoadRetriesFiveTimesThreeSecondsApart()
    {
        var ads = Start(noFill: true);
        var times = new List<float>();
        MoPubManager.OnRewardedVideoFailedEvent += (id, error) => times.Add(Time.time);
        TestGame.Frames(30);
        // Six failures are the first load plus five retries. With gaps of about 3.2 s they end
        // near 16 s, well inside the 30 s run.
        Assert.Equal(6, times.Count);
        for (int i = 1; i < times.Count; i++)
            Assert.InRange(times[i] - times[i - 1], 3.1f, 3.35f); // 3 s delay + the SDK's answer
        Assert.False(ads.HasRewardedVideoAd);
    }
}
