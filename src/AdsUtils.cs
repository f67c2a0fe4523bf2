/*
 * Holds a global flag raised by each show call and the advertiser key names.
 */
using UnityEngine;

public class AdsUtils
{
    public static bool PlayAds = false;
}

public class AdvertisersName
{
    public const string Mopub = "Mopub";
    public const string BUAd = "BUAd";
    public const string Test = "Test";

}
