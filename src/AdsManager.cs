/*
 * Creates and owns the ad networks and exposes show calls for the game. OnInit builds a network
 * for each key in adsKeys, initialises it, subscribes to its events and then asks every network to
 * start loading. All listed networks therefore load ads, even though shows go only to the one
 * named by defaultType. Events flow from a placement to its network and from the network to this
 * manager's own events.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdsManager : SingletonData<AdsManager>
{
    protected virtual string defaultType
    {
        get
        {
            return AdvertisersName.Mopub;
        }
    }

    protected virtual string[] adsKeys
    {
        get
        {
            return new string[]
            {
                AdvertisersName.Test,AdvertisersName.Mopub
            };
        }
    }

    /// <summary>
    /// Looked up on every access; the show methods guard against a null result.
    /// </summary>
    public AdNetwork currentNetwork
    {
        get
        {
            return GetCacheData(_type);
        }
    }

    public bool HasRewardedVideoAd
    {
        get
        {
            return currentNetwork.rewardedVideoAd.HasVideoAd;
        }
    }

    private string _type = null;
    private Dictionary<string, AdNetwork> _adNetworks;

    public AdsManager()
    {

    }

    public event OnRequestAdResult requestAdResultEvent;
    public event OnRequestAdTimeout requestAdTimeoutEvent;
    public event OnPlayAdResult playAdResultEvent;

    private void OnRequestAdResult(AdsType type, bool result)
    {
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
    }

    private void OnPlayAdResult(AdsType type, bool result)
    {
        if (playAdResultEvent != null)
        {
            playAdResultEvent(type, result);
        }
    }

    ~AdsManager()
    {
        foreach (var item in _adNetworks)
        {
            item.Value.OnDestroy();
        }
    }
    protected override void OnInit()
    {
        _type = defaultType;
        _adNetworks = new Dictionary<string, AdNetwork>();
        foreach (var key in adsKeys)
        {
            AdNetwork adNetWork = null;
            if (key == AdvertisersName.Test)
            {
                adNetWork = new AdTestNetwork();
            }
            else if (key == AdvertisersName.Mopub)
            {
                adNetWork = new AdMopub();
            }
            else if (key == AdvertisersName.BUAd)
            {
                // This branch is reached only when a subclass adds BUAd to adsKeys; unknown keys
                // leave adNetWork null and are skipped.
                adNetWork = new AdBUD();
            }

            if (adNetWork != null)
            {
                adNetWork.InitData();
                adNetWork.requestAdResultEvent += OnRequestAdResult;
                adNetWork.requestAdTimeoutEvent += OnRequestAdTimeout;
                adNetWork.playAdResultEvent += OnPlayAdResult;
                // The indexer means a key listed twice replaces the earlier network, which stays
                // subscribed to this manager.
                _adNetworks[key] = adNetWork;
            }
        }

        // Requests start only after every network is initialised and subscribed, so an immediate
        // load result, as from the test network, still reaches this manager's listeners.
        ScheduleRequestVideoAd();
    }

    public AdNetwork GetCacheData(string type)
    {
        return DictionaryConvert.objectValue(_adNetworks, type, null);
    }

    private void ScheduleRequestVideoAd()
    {
        foreach (var item in _adNetworks)
        {
            item.Value.ScheduleRequestVideoAd();
        }
    }

    //展示插屏广告
    public bool ShowInterstitialAd(System.Action<bool> resultCallback = null)
    {
        bool result = false;

        AdNetwork adnetwork = currentNetwork;
        if (adnetwork != null)
        {
            result = adnetwork.ShowVideoAd(AdsType.InterstitialAd, resultCallback);
        }

        // The flag is set whether or not a show started, including when no current network exists.
        AdsUtils.PlayAds = true;

        return result;
    }

    //展示激励广告
    public bool ShowRewardedVideoAd(System.Action<bool> resultCallback = null)
    {
        bool result = false;

        AdNetwork adnetwork = currentNetwork;
        if (adnetwork != null)
        {
            result = adnetwork.ShowVideoAd(AdsType.RewardVideo, resultCallback);
        }

        AdsUtils.PlayAds = true;

        return result;
    }

    public static void TrackingAds(int eventId, string adScene)
    {
        GameBaseUserData userData = DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData;
        if (userData == null)
        {
            return;
        }
        // Fixed strings are sent as the ad format and currency for every event, and nothing is
        // reported when no user data is loaded.
        GameSDK.ChannelManager.Instance.TrackingAdView(userData.userId, "rewarded_video", "USD", eventId, adScene);
    }
    public void onPause()
    {
    }

    public void onResume()
    {
    }
    public void onAppLovinEventReceived(string ev)
    {


    }


}
