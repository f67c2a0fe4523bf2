// Enums and delegates the game shares.
public enum AdPropUIStatus
{
    /// <summary>
    /// The members count up from 0 in the order written; inserting one in the middle renumbers
    /// every later member wherever the value is kept as an int.
    /// </summary>
    Check,
    Prepare,
    StayPrepare,
    Stay,
    Over,
}

public enum AdsPlayStatus
{
    /// <summary>
    /// None is 0, so a field of this type holds None until it is set.
    /// </summary>
    None,
    Show,
    Rewarded,
    Rejected,
}

public enum AdsStatus
{
    Init,
    Request,
    Success,
    Failed,
}

public enum AdsType
{
    InterstitialAd,
    RewardVideo,
}

public delegate void AlertWindowOkEvent();

public enum FishLocusStatus
{
    Stay,
    Resume,
    Cut,
    ResumeStay,
}

public enum GameInstanceStatus
{
    /// <summary>
    /// None, 0, is also the value of an unset field; Prepare to Over count up from 1.
    /// </summary>
    None,
    Prepare,
    Start,
    Standby,
    End,
    Over,
}

public enum GameInstanceWaveStatus
{
    Start,
    Standby,
    Over,
}

// GesturesType: names as GesturesTypeString
public enum GesturesType
{
    Left,
    Right,
    Top,
    Down,
    LeftOblique,
}

public delegate void OnChangeLevel(int level);

public delegate void OnChangeResource(int id);

public delegate void OnDisappearAdPropUIData(AdPropConfig config);

public delegate void OnPlayAdResult(AdsType type, bool result);

public delegate void OnPrepareAppearAdProp(AdPropConfig config);

public delegate void OnRemovedFromStageEvent();

public delegate void OnRequestAdResult(AdsType type, bool result);

public delegate void OnRequestAdTimeout(AdsType type);

public delegate void OnUpgradeBuoy(BuoyData buoyData);

public enum SimpleAlertWindowType
{
    OnlyOkBtn,
    ConfirmBtn,
}

public enum SkeletonPartGroupStatus
{
    Prepare,
    Stay,
    Over,
}

