/*
 * Groups one ad network's placements, at most one per AdsType, and relays their request, timeout
 * and play events to its own listeners. InitData creates the placement map and must run before any
 * other member; subclasses fill it. ShowVideoAd keeps a single pending result callback, fired once
 * and then cleared, with false on a load timeout or with the play outcome.
 */
using System.Collections.Generic;
using UnityEngine;
public class AdNetwork
{
    public Dictionary<AdsType, AdPlacement> placements;

    protected System.Action<bool> _resultCallback;
    public AdPlacement interstitialAd
    {
        get
        {
            return DictionaryConvert.objectValue(placements, AdsType.InterstitialAd, null);
        }
    }

    public AdPlacement rewardedVideoAd
    {
        get
        {
            return DictionaryConvert.objectValue(placements, AdsType.RewardVideo, null);
        }
    }

    public event OnRequestAdResult requestAdResultEvent;
    public event OnRequestAdTimeout requestAdTimeoutEvent;
    public event OnPlayAdResult playAdResultEvent;

    public AdNetwork()
    {
    }

    public virtual void InitData()
    {
        placements = new Dictionary<AdsType, AdPlacement>();
    }

    public virtual void OnDestroy()
    {
        foreach (var item in placements)
        {
            item.Value.OnDestroy();
        }
        requestAdResultEvent = null;
        requestAdTimeoutEvent = null;
        playAdResultEvent = null;
    }

    public virtual void ScheduleRequestVideoAd()
    {
        foreach (var item in placements)
        {
            item.Value.ScheduleRequestVideoAd();
        }
    }

    public virtual bool ShowVideoAd(AdsType adsType = AdsType.RewardVideo, System.Action<bool> resultCallback = null)
    {
        AdPlacement placement = DictionaryConvert.objectValue(placements, adsType, null);
        // A placement that is already showing is refused without touching the stored callback, so
        // the running show keeps its callback.
        if (placement == null || placement.playStatus == AdsPlayStatus.Show)
        {
            return false;
        }

        // Only one callback is held across all placement types; a second show replaces the first,
        // whose caller is then never called back.
        _resultCallback = resultCallback;

        return placement.ShowVideoAd();
    }

    protected void OnRequestAdResult(AdsType type, bool result)
    {
        // A finished load does not fire the result callback; only a play result or a timeout
        // completes a show.
        if (requestAdResultEvent != null)
        {
            requestAdResultEvent(type, result);
        }
    }

    protected void OnRequestAdTimeout(AdsType type)
    {
        if (requestAdTimeoutEvent != null)
        {
            requestAdTimeoutEvent(type);
        }
        SafeResultCallback(false);
    }

    protected void OnPlayAdResult(AdsType type, bool result)
    {
        if (playAdResultEvent != null)
        {
            playAdResultEvent(type, result);
        }
        SafeResultCallback(result);
    }

    protected void SafeResultCallback(bool result)
    {
        try
        {
            if (_resultCallback != null)
            {
                // Cleared before the call, so a callback that throws does not fire again on the
                // next result.
                System.Action<bool> callback = _resultCallback;
                _resultCallback = null;
                callback(result);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogWarning("AdCallback: error > " + e.Message);
        }
    }
}
