/*
 * Supplies a simulated ad network for testing without an SDK. AdTestRewardVideo fakes a rewarded
 * video the same way the test interstitial fakes its ad. AdTestNetwork builds one placement of
 * each type with fixed IDs and wires their events to the AdNetwork relays.
 */
using System.Collections.Generic;
using UnityEngine;


public class AdTestRewardVideo : AdPlacement
{
    public AdTestRewardVideo()
    {
    }

    public override void InitData(string placementId)
    {
        base.InitData(placementId);
        type = AdsType.RewardVideo;
    }

    public override void OnDestroy()
    {
        FairyGUI.Timers.inst.Remove(PlayAdFinished);
        base.OnDestroy();
    }

    protected override void DoRequestVideoAd()
    {
        base.DoRequestVideoAd();

        // Succeeds synchronously, so status is Success before RequestVideoAd returns, and a player
        // waiting to play sees the video start at once.
        RequestAdWithResult(true);

    }

    protected override bool DoShowVideoAd()
    {
        GameSoundManager.playAds();
        FairyGUI.Timers.inst.Add(3.0f, 1, PlayAdFinished);
        GameLib.NotificationCenter.NotificationCenter.Default.Post("NetworkLoading", null, true);
        return base.DoShowVideoAd();
    }

    public void PlayAdFinished(object param = null)
    {
        UnityEngine.Debug.Log("Test PlayAdFinished");
        if (playStatus == AdsPlayStatus.Show)
        {
            // Every finished test play counts as rewarded while the placement is still showing.
            PlayAdWithResult(true);
        }
        GameLib.NotificationCenter.NotificationCenter.Default.Post("NetworkLoading", null, false);

        // Re-requesting keeps a fresh test ad ready, since the immediate success sets status back
        // to Success.
        ScheduleRequestVideoAd();
    }
}


public class AdTestNetwork : AdNetwork
{
    protected string _rewardedVideoUnitId;
    protected string _interstitialAdUnitId;

    public AdTestNetwork() : base()
    {

    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void InitData()
    {
        base.InitData();

        #region 这边替换成你自己的广告ID
        _rewardedVideoUnitId = "rewardedVideo";
        #endregion
        _interstitialAdUnitId = "interstitialAd";

        //interstitialAd Ads UnitID
        AdTestInterstitial testInterstitial = new AdTestInterstitial();
        testInterstitial.InitData(_interstitialAdUnitId);
        placements.Add(AdsType.InterstitialAd, testInterstitial);

        // Subscribing after InitData is enough, because the test placements raise no events until
        // a request is scheduled.
        testInterstitial.requestAdResultEvent += OnRequestAdResult;
        testInterstitial.requestAdTimeoutEvent += OnRequestAdTimeout;
        testInterstitial.playAdResultEvent += OnPlayAdResult;


        //rewardVideo Ads UnitID
        AdTestRewardVideo testRewardVideo = new AdTestRewardVideo();
        testRewardVideo.InitData(_rewardedVideoUnitId);
        placements.Add(AdsType.RewardVideo, testRewardVideo);

        testRewardVideo.requestAdResultEvent += OnRequestAdResult;
        testRewardVideo.requestAdTimeoutEvent += OnRequestAdTimeout;
        testRewardVideo.playAdResultEvent += OnPlayAdResult;

    }
}
