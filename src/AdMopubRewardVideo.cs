/*
 * Drives one MoPub rewarded-video ad unit through the AdPlacement request and show cycle. InitData
 * subscribes to the static MoPubManager rewarded-video events, and OnDestroy unsubscribes them.
 * Loads are requested by unit ID, and the load or failure callback for that unit reports back
 * through RequestAdWithResult. While the placement is showing, a reward event ends the play as
 * rewarded, and a close or a failure to play ends it as rejected. A close also starts loading the
 * next video.
 */
using UnityEngine;
public class AdMopubRewardVideo : AdPlacement
{
    public AdMopubRewardVideo()
    {

    }

    public override void InitData(string placementId)
    {
        base.InitData(placementId);
        type = AdsType.RewardVideo;

        MoPubManager.OnRewardedVideoLoadedEvent += OnRewardedVideoLoadedEvent;
        MoPubManager.OnRewardedVideoFailedEvent += OnRewardedVideoFailedEvent;
        MoPubManager.OnRewardedVideoExpiredEvent += OnRewardedVideoExpiredEvent;
        MoPubManager.OnRewardedVideoShownEvent += OnRewardedVideoShownEvent;
        MoPubManager.OnRewardedVideoClickedEvent += OnRewardedVideoClickedEvent;
        MoPubManager.OnRewardedVideoFailedToPlayEvent += OnRewardedVideoFailedToPlayEvent;
        MoPubManager.OnRewardedVideoReceivedRewardEvent += OnRewardedVideoReceivedRewardEvent;
        MoPubManager.OnRewardedVideoClosedEvent += OnRewardedVideoClosedEvent;
        MoPubManager.OnRewardedVideoLeavingApplicationEvent += OnRewardedVideoLeavingApplicationEvent;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        MoPubManager.OnRewardedVideoLoadedEvent -= OnRewardedVideoLoadedEvent;
        MoPubManager.OnRewardedVideoFailedEvent -= OnRewardedVideoFailedEvent;
        MoPubManager.OnRewardedVideoExpiredEvent -= OnRewardedVideoExpiredEvent;
        MoPubManager.OnRewardedVideoShownEvent -= OnRewardedVideoShownEvent;
        MoPubManager.OnRewardedVideoClickedEvent -= OnRewardedVideoClickedEvent;
        MoPubManager.OnRewardedVideoFailedToPlayEvent -= OnRewardedVideoFailedToPlayEvent;
        MoPubManager.OnRewardedVideoReceivedRewardEvent -= OnRewardedVideoReceivedRewardEvent;
        MoPubManager.OnRewardedVideoClosedEvent -= OnRewardedVideoClosedEvent;
        MoPubManager.OnRewardedVideoLeavingApplicationEvent -= OnRewardedVideoLeavingApplicationEvent;
    }

    protected override void DoRequestVideoAd()
    {
        base.DoRequestVideoAd();
        Debug.Log("RequestRewardedVideo, placementId:" + placementId);
        // Loading runs asynchronously; the result comes back through the loaded or failed event
        // for this unit.
        MoPubAndroid.RequestRewardedVideo(placementId);
    }

    protected override bool DoShowVideoAd()
    {
        // Unlike the status flag, the SDK is asked whether a video is actually ready; returning
        // false makes ShowVideoAd schedule a new request that waits to play.
        if (!MoPubAndroid.HasRewardedVideo(placementId))
        {
            Debug.Log("DoShowVideoAd No Ads");
            return false;
        }

        MoPubAndroid.ShowRewardedVideo(placementId, null);
        return base.DoShowVideoAd();
    }

    void OnRewardedVideoLoadedEvent(string adUnitId)
    {
        Debug.Log("OnRewardedVideoLoadedEvent: " + adUnitId);
        if (placementId == adUnitId)
        {
            RequestAdWithResult(true);
        }
    }

    void OnRewardedVideoFailedEvent(string adUnitId, string error)
    {
        Debug.Log("OnRewardedVideoFailedEvent: " + adUnitId);
        if (placementId == adUnitId)
        {
            RequestAdWithResult(false);
        }
    }

    void OnRewardedVideoExpiredEvent(string adUnitId)
    {
        Debug.Log("OnRewardedVideoExpiredEvent: " + adUnitId);
    }

    void OnRewardedVideoShownEvent(string adUnitId)
    {
        Debug.Log("OnRewardedVideoShownEvent: " + adUnitId);
        GameSoundManager.playAds();
    }

    void OnRewardedVideoClickedEvent(string adUnitId)
    {
        Debug.Log("OnRewardedVideoClickedEvent: " + adUnitId);
    }

    void OnRewardedVideoFailedToPlayEvent(string adUnitId, string error)
    {
        // Not filtered by unit ID; the showing state alone decides whether this event belongs to
        // the current play.
        if (playStatus == AdsPlayStatus.Show)
        {
            PlayAdWithResult(false);
        }
    }

    void OnRewardedVideoReceivedRewardEvent(string adUnitId, string label, float amount)
    {
        Debug.Log("OnRewardedVideoReceivedRewardEvent for ad unit id " + adUnitId + " currency:" + label + " amount:" + amount);
        // Order matters: if the reward arrives before the close, the play ends as rewarded, and
        // the later close finds playStatus no longer Show and only requests the next video.
        if (playStatus == AdsPlayStatus.Show)
        {
            PlayAdWithResult(true);
        }
    }

    void OnRewardedVideoClosedEvent(string adUnitId)
    {
        Debug.Log("OnRewardedVideoClosedEvent: " + adUnitId);
        // playStatus is still Show here only when no reward event came first, so the play ends as
        // rejected and the caller's callback gets false.
        if (playStatus == AdsPlayStatus.Show)
        {
            PlayAdWithResult(false);
        }
        //必须请求下一次广告
        ScheduleRequestVideoAd();
    }

    void OnRewardedVideoLeavingApplicationEvent(string adUnitId)
    {
        Debug.Log("OnRewardedVideoLeavingApplicationEvent: " + adUnitId);
    }
}
