using UnityEngine;

/// <summary>
/// Shows and removes the AdMob banners: a smart banner at the top, a square ad in the middle, and
/// the full-screen ad loaded through JabAdMobFullScreen.
/// </summary>
public class JabAdManager : JabSingleton<JabAdManager>
{
    #region Fields
    private const string AdUnitId = "YOUR_ADMOB_AD_UNIT_ID";
    #endregion

    public void DisplayTopBanner()
    {
        AdMobAndroid.createBanner(AdUnitId, AdMobAndroidAd.smartBanner, AdMobAdPlacement.TopCenter);
        AdMobAndroid.hideBanner(false);
        AdMobAndroid.refreshAd();
    }

    public void DestroyAdBanner()
    {
        AdMobAndroid.destroyBanner();
    }

    public void DisplaySquareAd()
    {
        AdMobAndroid.createBanner(AdUnitId, AdMobAndroidAd.mediumRectangle, AdMobAdPlacement.Centered);
        AdMobAndroid.hideBanner(false);
        AdMobAndroid.refreshAd();
    }

    public void PrepareFullScreenAd()
    {
        JabSingleton<JabAdMobFullScreen>.Instance.NewAd();
    }
}
