/// <summary>
/// Simulates an interstitial with no SDK. A request succeeds at once, inside the same
/// RequestVideoAd call. A show plays the ad sound and raises the loading overlay, then after a
/// three-second FairyGUI timer reports a successful play, hides the overlay and requests the next
/// ad; OnDestroy cancels that timer.
/// </summary>
public class AdTestInterstitial : AdPlacement
{
    public AdTestInterstitial()
    {
    }

    public override void InitData(string placementId)
    {
        base.InitData(placementId);
        type = AdsType.InterstitialAd;
    }

    public override void OnDestroy()
    {
        FairyGUI.Timers.inst.Remove(PlayAdFinished);
        base.OnDestroy();
    }

    protected override void DoRequestVideoAd()
    {
        base.DoRequestVideoAd();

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
            PlayAdWithResult(true);
        }
        GameLib.NotificationCenter.NotificationCenter.Default.Post("NetworkLoading", null, false);

        ScheduleRequestVideoAd();
    }
}
