// Stand-in for the ad service's banner: keeps whether the banner shows and logs it; no ad is fetched.
using UnityEngine;

public static class AdvertisementHandler
{
    public static bool bannerShown;

    public static void ShowAds()
    {
        bannerShown = true;
        Debug.Log("[ads] banner shown");
    }

    public static void HideAds()
    {
        bannerShown = false;
        Debug.Log("[ads] banner hidden");
    }
}
