/*
 * Drives an ad-free upgrade counter: start copies saved progress and reads the current target from
 * loopList, setLevelUpCount counts toward it, and setOverStatus moves on to the next target. Both
 * mutators write back into the shared AdFreeUpgradeData and call saveAdFreeUpgrade, so start must
 * run first. sheepSpeedup and sheepOutput report whether the active reward applies to their own
 * id.
 */
using System.Collections.Generic;

public class AdFreeUpgradeUIData
{
    private EducationData _mainData;

    private AdFreeUpgradeData _freeUpgradeData;

    private List<object> _loopList;

    private int _count;

    private int _curCount;

    private int _loopIndex;

    private int _index;

    private bool _isEffect;

    public AdFreeUpgradeUIData()
    {
    }

    public void start(AdFreeUpgradeData freeUpgradeData, EducationData mainData)
    {
        _freeUpgradeData = freeUpgradeData;
        _mainData = mainData;

        _loopList = _freeUpgradeData.loopList;

        _loopIndex = _freeUpgradeData.loopIndex;
        _isEffect = _freeUpgradeData.isEffect;
        _curCount = _freeUpgradeData.upgradeCount;

        _count = _loopList.intValue(_loopIndex);

        // A target read as 0 falls back to the last entry of loopList and its target.
        if (_count == 0)
        {
            _loopIndex = _loopList.Count - 1;

            _count = _loopList.intValue(_loopIndex);
        }
    }

    public void setOverStatus()
    {
        _curCount = 0;
        _loopIndex++;
        _count = _loopList.intValue(_loopIndex);

        _isEffect = false;

        if (_count == 0)
        {
            _loopIndex = _loopList.Count - 1;

            _count = _loopList.intValue(_loopIndex);
        }

        _freeUpgradeData.upgradeCount = _curCount;
        _freeUpgradeData.loopIndex = _loopIndex;
        _freeUpgradeData.isEffect = _isEffect;
        _mainData.saveAdFreeUpgrade();
    }

    public void setLevelUpCount()
    {
        if (_isEffect)
        {
            return;
        }

        _curCount++;

        // Example: with _count 3, the third call sets _isEffect; later calls return early, leaving
        // the count at 3 until setOverStatus.
        if (_curCount >= _count)
        {
            _isEffect = true;

            _freeUpgradeData.isEffect = _isEffect;
        }

        _freeUpgradeData.upgradeCount = _curCount;

        _mainData.saveAdFreeUpgrade();
    }

    /// <summary>
    /// True only when ads are not removed, the reward is active, this counter is the speed-up one
    /// and a rewarded video is available.
    /// </summary>
    public bool sheepSpeedup()
    {
        if (ShopDataHandler.Instance.adsRemoved)
        {
            return false;
        }

        if (!_isEffect)
        {
            return false;
        }

        return _freeUpgradeData.id == AdFreeUpgradeData.SpeedUpIndexId && AdsManager.Instance.HasRewardedVideoAd;
    }

    public bool sheepOutput()
    {
        if (ShopDataHandler.Instance.adsRemoved)
        {
            return false;
        }

        if (!_isEffect)
        {
            return false;
        }

        return _freeUpgradeData.id == AdFreeUpgradeData.OutputIndexId && AdsManager.Instance.HasRewardedVideoAd;
    }
}
