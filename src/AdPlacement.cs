/*
 * Tracks one ad slot through load and play states, with retries and a wait-to-play flow shared by
 * every network. status moves from Init to Request when DoRequestVideoAd is issued, then to
 * Success or Failed through RequestAdWithResult, and back to Init when PlayAdWithResult ends a
 * show. Subclasses supply DoRequestVideoAd and DoShowVideoAd and call the two result methods from
 * their SDK callbacks.
 */
using UnityEngine;
public class AdPlacement
{
    public AdsStatus status { get; protected set; }
    public AdsPlayStatus playStatus { get; protected set; }
    public AdsType type { get; protected set; }
    public string placementId { get; protected set; }

    protected int _currentRetryCount = 0;
    protected int _autoRetryCount = 5;
    protected float _autoRetryDelay = 3f;
    protected float _waitingDelay = 5f;

    private bool _waitingForPlay;
    /// <summary>
    /// The setter acts only on a change: turning it on shows the loading overlay and starts a
    /// RequestTimeOut timer of _waitingDelay seconds, and turning it off cancels that timer and
    /// hides the overlay; setting the same value again does not restart the timeout.
    /// </summary>
    public bool waitingForPlay
    {
        get
        {
            return _waitingForPlay;
        }

        protected set
        {
            if (_waitingForPlay != value)
            {
                _waitingForPlay = value;
                if (_waitingForPlay)
                {
                    GameLib.NotificationCenter.NotificationCenter.Default.Post("NetworkLoading", null, true);
                    SingletonData<TimerManager>.Instance.Add(_waitingDelay, 1, RequestTimeOut);
                }
                else
                {
                    SingletonData<TimerManager>.Instance.Remove(RequestTimeOut);
                    GameLib.NotificationCenter.NotificationCenter.Default.Post("NetworkLoading", null, false);
                }
            }
        }
    }

    public event OnRequestAdResult requestAdResultEvent;
    public event OnRequestAdTimeout requestAdTimeoutEvent;
    public event OnPlayAdResult playAdResultEvent;

    public bool HasVideoAd
    {
        get
        {
            return status == AdsStatus.Success;
        }
    }

    public AdPlacement()
    {

    }

    public virtual void InitData(string placementId)
    {
        this.placementId = placementId;
        this.status = AdsStatus.Init;
    }

    public virtual void OnDestroy()
    {
        requestAdResultEvent = null;
        requestAdTimeoutEvent = null;
        playAdResultEvent = null;
        FairyGUI.Timers.inst.Remove(RequestVideoAd);
        SingletonData<TimerManager>.Instance.Remove(RequestTimeOut);
    }

    public void ScheduleRequestVideoAd(float delay = 0, bool waitingPlay = false)
    {
        // While an awaited load is in flight, a repeated call is ignored; when a load is in flight
        // but not awaited, the next line still turns waiting on without sending a second request.
        if (status == AdsStatus.Request && waitingForPlay)
        {
            return;
        }
        waitingForPlay = waitingPlay;


        if (status != AdsStatus.Request)
        {
            FairyGUI.Timers.inst.Remove(RequestVideoAd);
            if (FloatConvert.isZero(delay))
            {
                RequestVideoAd();
            }
            else
            {
                FairyGUI.Timers.inst.Add(delay, 1, RequestVideoAd);
            }
        }
    }

    private void RequestVideoAd(object param = null)
    {
        if (status == AdsStatus.Request)
        {
            return;
        }
        Debug.Log("Request Ads, waitingPlay:" + waitingForPlay + " this.type: " + type );
        status = AdsStatus.Request;

        DoRequestVideoAd();
    }

    protected virtual void DoRequestVideoAd()
    {

    }

    protected void RequestAdWithResult(bool success)
    {
        if (success)
        {
            RequestVideoAdSuccess();
        }
        else
        {
            RequestVideoAdFailed();
        }

        if (requestAdResultEvent != null)
        {
            requestAdResultEvent(this.type, success);
        }
    }

    private void RequestVideoAdSuccess(object param = null)
    {
        _currentRetryCount = 0;
        status = AdsStatus.Success;

        if(waitingForPlay)
        {
            // The load was awaited, so the waiting overlay and timeout are cleared and the ad is
            // shown straight away.
            waitingForPlay = false;
            if(HasVideoAd)
            {
                ShowVideoAd();
            }
        }

        Debug.Log("RequestVideoAdResultSuccess, type: " + type);
    }

    private void RequestVideoAdFailed(object param = null)
    {
        status = AdsStatus.Failed;
        
        // With the player waiting, failures retry at once without counting; the loop ends on
        // success or when RequestTimeOut clears the flag after _waitingDelay, 5 seconds by
        // default.
        if(waitingForPlay)
        {
            ScheduleRequestVideoAd(0, true);
        }
        else if (_autoRetryCount > _currentRetryCount)
        {
            // Background retries are capped: with _autoRetryCount 5, five failures raise the count
            // from 1 to 5, the sixth consecutive failure schedules nothing, and only a successful
            // load resets the count.
            _currentRetryCount++;
            ScheduleRequestVideoAd(_autoRetryDelay, false);
        }
        Debug.Log("RequestVideoAdResultFailed, type: " + type);
    }

    private void RequestTimeOut(object param = null)
    {
        Debug.Log("RequestTimeOut");
        if(waitingForPlay)
        {
            Debug.Log("RequestTimeOut, waitingForPlay: " + waitingForPlay);
            waitingForPlay = false;
            if (requestAdTimeoutEvent != null)
            {
                requestAdTimeoutEvent(this.type);
            }
        }
    }

    public bool ShowVideoAd()
    {
        if (playStatus == AdsPlayStatus.Show)
        {
            Debug.Log("Old Ads is Playing");
            return false;
        }

        if (!HasVideoAd || !DoShowVideoAd())
        {
            // Only a rewarded video waits to play after its load; an interstitial that is not
            // ready just loads in the background.
            ScheduleRequestVideoAd(0, type == AdsType.RewardVideo);
            return false;
        }
        playStatus = AdsPlayStatus.Show;
        return true;
    }

    protected virtual bool DoShowVideoAd()
    {
        return true;
    }

    protected virtual void ClearVideoAd()
    {

    }

    protected void PlayAdWithResult(bool rewarded)
    {
        // Init marks the shown ad as used, so HasVideoAd stays false until a new load succeeds.
        status = AdsStatus.Init;
        if (rewarded)
        {
            playStatus = AdsPlayStatus.Rewarded;
        }
        else
        {
            playStatus = AdsPlayStatus.Rejected;
        }
        GameSoundManager.stopAds();
        GameSoundManager.playSFX(CommonDefine.TimeSavingSuccessSFX);
        if (playAdResultEvent != null)
        {
            playAdResultEvent(this.type, rewarded);
        }
    }
}
