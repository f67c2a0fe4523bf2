/*
 * Cycles through a list of ad prop configs with a timed state machine that updateAdProp advances
 * each frame. Each config moves through Check, Prepare, StayPrepare, Stay and Over, then back to
 * Check with the next config, wrapping to the first. The adPropStatus setter does the work of each
 * transition: it resets the elapsed timer, fires prepareAppearAdProp when a prop appears and fires
 * disappearAdPropEvent when a shown prop leaves. startAdProp must run before updateAdProp, since
 * it loads the list and picks the first config.
 */
using System.Collections.Generic;

public class AdPropUIData
{
    /// <summary>
    /// Seconds elapsed in the current status, compared with _adPropDelay; the setter resets it on
    /// every status change.
    /// </summary>
    private float _currentAdPropDelay;

    private float _adPropDelay;

    /// <summary>
    /// NTP time at which Prepare may advance; polled once per second.
    /// </summary>
    private double _adPropTargetTime;

    private int _adPropIndex;

    private bool _adPropTest;

    private AdPropConfig _currentAdPropConfig;

    private AdPropUIStatus _adPropStatus;

    private List<AdPropConfig> _adPropConfigs = new List<AdPropConfig>();

    public AdPropUIData()
    {
    }

    public event OnPrepareAppearAdProp prepareAppearAdProp;

    public event OnDisappearAdPropUIData disappearAdPropEvent;

    public EducationData mainData { get; private set; }

    public AdPropConfig adPropConfig
    {
        get
        {
            return _currentAdPropConfig;
        }
    }

    private AdPropUIStatus adPropStatus
    {
        get
        {
            return _adPropStatus;
        }

        set
        {
            AdPropUIStatus oldStatus = _adPropStatus;

            _adPropStatus = value;

            _currentAdPropDelay = 0;

            // Check waits one second, then updateAdProp decides from the config chosen here
            // whether to show it.
            if (_adPropStatus == AdPropUIStatus.Check)
            {
                _adPropDelay = 1;

                _currentAdPropConfig = _adPropConfigs.objectValue<AdPropConfig>(_adPropIndex);
            }
            else if (_adPropStatus == AdPropUIStatus.Prepare)
            {
                _adPropDelay = 1;

                // Example: an interval of 30 gives a target 30 seconds after now, or 4 seconds in
                // test mode.
                _adPropTargetTime = NTPManger.Instance.doubleTime + (_adPropTest ? 4 : _currentAdPropConfig.interval);
            }
            else if (_adPropStatus == AdPropUIStatus.StayPrepare)
            {
                // StayPrepare passes straight into Stay, which sets the stay delay, so listeners
                // of prepareAppearAdProp already see status Stay.
                adPropStatus = AdPropUIStatus.Stay;

                prepareAppearAdProp(_currentAdPropConfig);
            }
            else if (_adPropStatus == AdPropUIStatus.Stay)
            {
                _adPropDelay = _currentAdPropConfig.stayTime;
            }
            else if (_adPropStatus == AdPropUIStatus.Over)
            {
                _adPropDelay = 0;

                _adPropIndex++;

                // The index advances even when the prop was skipped, so a failed check moves on to
                // the next config.
                if (_adPropIndex >= _adPropConfigs.Count)
                {
                    _adPropIndex = 0;
                }
                AdPropConfig oldConfig = _currentAdPropConfig;

                // Only a prop that was shown raises the disappear event; skips from Check do not.
                if (oldStatus == AdPropUIStatus.Stay)
                {
                    disappearAdPropEvent(oldConfig);
                }
            }
        }
    }

    public float remainStayDelay
    {
        get
        {
            return _adPropStatus == AdPropUIStatus.Stay ? _adPropDelay - _currentAdPropDelay : 0;
        }
    }

    public float stayDelayValue
    {
        get
        {
            if (_adPropStatus == AdPropUIStatus.Stay)
            {
                if (_currentAdPropConfig.stayTime <= -1)
                {
                    return 100;
                }

                float delay = this.remainStayDelay;

                if (delay < 0)
                {
                    delay = 0;
                }

                // Percent of stay time left: a stayTime of 10 with 2.5 seconds elapsed gives 75,
                // and a stay without end reads 100.
                return (delay / _adPropDelay * 100);
            }

            return 0;
        }
    }

    public void startAdProp(AdPropConfig config, EducationData mainData)
    {
        _adPropIndex = 0;

        _adPropConfigs.Clear();

        this.mainData = mainData;

        _adPropConfigs.Add(config);

        this.adPropStatus = AdPropUIStatus.Check;
    }

    public void startAdProp(List<AdPropConfig> configs, EducationData mainData)
    {
        _adPropIndex = 0;

        _adPropConfigs.Clear();

        this.mainData = mainData;

        _adPropConfigs.AddRange(configs);

        this.adPropStatus = AdPropUIStatus.Check;
    }

    public void updateAdProp(float dt)
    {
        _currentAdPropDelay += dt;

        if (_adPropStatus == AdPropUIStatus.Check)
        {
            if (_currentAdPropDelay >= _adPropDelay)
            {
                // Gold props need at least one unlocked buoy, and speed-up props need the current
                // speed-up to have expired; otherwise the config is skipped through Over.
                if (_currentAdPropConfig.id == AdPropConfig.AddGold)
                {
                    if (mainData.unlockBuoyDatas.Count > 0)
                    {
                        this.adPropStatus = AdPropUIStatus.Prepare;
                    }
                    else
                    {
                        this.adPropStatus = AdPropUIStatus.Over;
                    }

                    _currentAdPropDelay = 0;
                }
                else if (_currentAdPropConfig.id == AdPropConfig.SpeedupId)
                {
                    if (mainData.multipleSpeedupData.isExpired)
                    {
                        this.adPropStatus = AdPropUIStatus.Prepare;
                    }
                    else
                    {
                        this.adPropStatus = AdPropUIStatus.Over;
                    }

                    _currentAdPropDelay = 0;
                }
                else
                {
                    this.adPropStatus = AdPropUIStatus.Prepare;
                }
            }
        }
        else if (_adPropStatus == AdPropUIStatus.Prepare)
        {
            if (_currentAdPropDelay >= _adPropDelay)
            {
                if (NTPManger.Instance.doubleTime >= _adPropTargetTime)
                {
                    this.adPropStatus = AdPropUIStatus.StayPrepare;
                }
                else
                {
                    // Not yet due: restart the one-second wait and check the clock again.
                    _currentAdPropDelay = 0;
                }
            }
        }
        else if (_adPropStatus == AdPropUIStatus.Stay)
        {
            if (_currentAdPropConfig.stayTime <= -1)
            {
                return;
            }
            else if (_currentAdPropDelay >= _adPropDelay)
            {
                this.adPropStatus = AdPropUIStatus.Over;
            }
        }
        else if (_adPropStatus == AdPropUIStatus.Over)
        {
            // Over has zero delay, so the next update returns to Check with the next config.
            if (_currentAdPropDelay >= _adPropDelay)
            {
                this.adPropStatus = AdPropUIStatus.Check;
            }
        }
    }

    /// <summary>
    /// Closes the prop from outside; from Stay it fires disappearAdPropEvent and moves on like a
    /// timed-out stay.
    /// </summary>
    public void setAdPropOverStatus()
    {
        if (_adPropStatus == AdPropUIStatus.StayPrepare || _adPropStatus == AdPropUIStatus.Stay)
        {
            this.adPropStatus = AdPropUIStatus.Over;
        }
    }

    /// <summary>
    /// Switches to a 4-second wait for this and every later Prepare phase; nothing here clears the
    /// flag.
    /// </summary>
    public void testAdProp()
    {
        _adPropTest = true;

        if (_adPropStatus == AdPropUIStatus.Prepare)
        {
            _adPropTargetTime = NTPManger.Instance.doubleTime + 4;
        }
    }
}
