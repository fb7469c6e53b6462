// Stand-in for the AdMob Android ad plug-in: keeps the banner that is created, shown and loaded; no ad service.
using System;
using UnityEngine;

/// <summary>
/// Banner sizes.
/// </summary>
public enum AdMobAndroidAd
{
    smartBanner,
    mediumRectangle
}

/// <summary>
/// Where a banner sits on the screen.
/// </summary>
public enum AdMobAdPlacement
{
    TopCenter,
    Centered
}

/// <summary>
/// The one banner: created, hidden or shown, loaded with ads, destroyed.
/// </summary>
public static class AdMobAndroid
{
    #region Properties
    public static bool HasBanner { get; private set; }
    public static AdMobAndroidAd BannerType { get; private set; }
    public static AdMobAdPlacement BannerPlacement { get; private set; }
    public static bool BannerHidden { get; private set; }
    /// <summary>
    /// How many ads have been loaded into banners.
    /// </summary>
    public static int AdsLoaded { get; private set; }
    #endregion

    /// <summary>
    /// Creates the banner, shown, replacing any banner there was.
    /// </summary>
    public static void createBanner(string _AdUnitId, AdMobAndroidAd _Type, AdMobAdPlacement _Placement)
    {
        HasBanner = true;
        BannerType = _Type;
        BannerPlacement = _Placement;
        BannerHidden = false;
    }

    public static void hideBanner(bool _Hide)
    {
        BannerHidden = HasBanner && _Hide;
    }

    /// <summary>
    /// Loads a new ad into the banner, if there is one; its arrival is reported on the next frame,
    /// as an ad comes over the network.
    /// </summary>
    public static void refreshAd()
    {
        if (HasBanner)
        {
            AdsLoaded++;
            new GameObject("AdMobAdArrival").AddComponent<AdMobAdArrival>();
        }
    }

    public static void destroyBanner()
    {
        HasBanner = false;
        BannerHidden = false;
    }

    /// <summary>
    /// Forgets the banner, the loaded count and every listener.
    /// </summary>
    public static void Reset()
    {
        destroyBanner();
        BannerType = AdMobAndroidAd.smartBanner;
        BannerPlacement = AdMobAdPlacement.TopCenter;
        AdsLoaded = 0;
        AdMobAndroidManager.receivedAdEvent = null;
    }
}

/// <summary>
/// Reports one loaded ad in its first frame, then goes.
/// </summary>
internal class AdMobAdArrival : MonoBehaviour
{
    void Update()
    {
        if (AdMobAndroidManager.receivedAdEvent != null)
        {
            AdMobAndroidManager.receivedAdEvent();
        }
        Destroy(gameObject);
    }
}

/// <summary>
/// The plug-in's events.
/// </summary>
public static class AdMobAndroidManager
{
    public static Action receivedAdEvent;
}
