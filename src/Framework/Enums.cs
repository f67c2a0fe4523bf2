// Enums and delegates the game shares.
// ==== AdPropUIStatus
public enum AdPropUIStatus
{
    Check,
    Prepare,
    StayPrepare,
    Stay,
    Over,
}

// ==== AdsPlayStatus
public enum AdsPlayStatus
{
    None,
    Show,
    Rewarded,
    Rejected,
}

// ==== AdsStatus
public enum AdsStatus
{
    Init,
    Request,
    Success,
    Failed,
}

// ==== AdsType
public enum AdsType
{
    InterstitialAd,
    RewardVideo,
}

// ==== AlertWindowOkEvent
public delegate void AlertWindowOkEvent();

// ==== FishLocusStatus
public enum FishLocusStatus
{
    Stay,
    Resume,
    Cut,
    ResumeStay,
}

// ==== GameInstanceStatus
public enum GameInstanceStatus
{
    None,
    Prepare,
    Start,
    Standby,
    End,
    Over,
}

// ==== GameInstanceWaveStatus
public enum GameInstanceWaveStatus
{
    Start,
    Standby,
    Over,
}

// ==== GesturesType: names as GesturesTypeString
public enum GesturesType
{
    Left,
    Right,
    Top,
    Down,
    LeftOblique,
}

// ==== OnChangeLevel
public delegate void OnChangeLevel(int level);

// ==== OnChangeResource
public delegate void OnChangeResource(int id);

// ==== OnDisappearAdPropUIData
public delegate void OnDisappearAdPropUIData(AdPropConfig config);

// ==== OnPlayAdResult
public delegate void OnPlayAdResult(AdsType type, bool result);

// ==== OnPrepareAppearAdProp
public delegate void OnPrepareAppearAdProp(AdPropConfig config);

// ==== OnRemovedFromStageEvent
public delegate void OnRemovedFromStageEvent();

// ==== OnRequestAdResult
public delegate void OnRequestAdResult(AdsType type, bool result);

// ==== OnRequestAdTimeout
public delegate void OnRequestAdTimeout(AdsType type);

// ==== OnUpgradeBuoy
public delegate void OnUpgradeBuoy(BuoyData buoyData);

// ==== SimpleAlertWindowType
public enum SimpleAlertWindowType
{
    OnlyOkBtn,
    ConfirmBtn,
}

// ==== SkeletonPartGroupStatus
public enum SkeletonPartGroupStatus
{
    Prepare,
    Stay,
    Over,
}

