// Stand-in for the AdMob Android ad plug-in: keeps the banner that is created, shown and loaded; no ad service.
using System;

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
    #region Static variables and functions
    private static bool m_hasBanner = false;
    private static AdMobAndroidAd m_bannerType = AdMobAndroidAd.smartBanner;
    private static AdMobAdPlacement m_bannerPlacement = AdMobAdPlacement.TopCenter;
    private static bool m_bannerHidden = false;
    private static int m_adsLoaded = 0;
    #endregion

    #region Properties
    public static bool HasBanner
    {
        get
        {
            return m_hasBanner;
        }
    }

    public static AdMobAndroidAd BannerType
    {
        get
        {
            return m_bannerType;
        }
    }

    public static AdMobAdPlacement BannerPlacement
    {
        get
        {
            return m_bannerPlacement;
        }
    }

    public static bool BannerHidden
    {
        get
        {
            return m_bannerHidden;
        }
    }

    /// <summary>
    /// How many ads have been loaded into banners.
    /// </summary>
    public static int AdsLoaded
    {
        get
        {
            return m_adsLoaded;
        }
    }
    #endregion

    /// <summary>
    /// Creates the banner, shown, replacing any banner there was.
    /// </summary>
    public static void createBanner(string _AdUnitId, AdMobAndroidAd _Type, AdMobAdPlacement _Placement)
    {
        m_hasBanner = true;
        m_bannerType = _Type;
        m_bannerPlacement = _Placement;
        m_bannerHidden = false;
    }

    public static void hideBanner(bool _Hide)
    {
        if (m_hasBanner)
        {
            m_bannerHidden = _Hide;
        }
    }

    /// <summary>
    /// Loads a new ad into the banner, if there is one, and reports its arrival.
    /// </summary>
    public static void refreshAd()
    {
        if (m_hasBanner)
        {
            m_adsLoaded++;
            AdMobAndroidManager.RaiseReceivedAd();
        }
    }

    public static void destroyBanner()
    {
        m_hasBanner = false;
        m_bannerHidden = false;
    }

    /// <summary>
    /// Forgets the banner, the loaded count and every listener.
    /// </summary>
    public static void Reset()
    {
        m_hasBanner = false;
        m_bannerType = AdMobAndroidAd.smartBanner;
        m_bannerPlacement = AdMobAdPlacement.TopCenter;
        m_bannerHidden = false;
        m_adsLoaded = 0;
        AdMobAndroidManager.ClearEvents();
    }
}

/// <summary>
/// The plug-in's events.
/// </summary>
public static class AdMobAndroidManager
{
    #region Events
    public static event Action receivedAdEvent;
    #endregion

    internal static void RaiseReceivedAd()
    {
        if (receivedAdEvent != null)
        {
            receivedAdEvent();
        }
    }

    internal static void ClearEvents()
    {
        receivedAdEvent = null;
    }
}
