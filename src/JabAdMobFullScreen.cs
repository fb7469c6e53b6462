/*
 * Wraps an Android AdMob smart banner as an on-demand ad. Start creates it hidden and requests
 * content, and the received-ad event marks it ready. ShowAd unhides it and clears the flag, and
 * CloseAd hides it again and requests the next ad.
 */
using UnityEngine;

public class JabAdMobFullScreen : JabSingleton<JabAdMobFullScreen>
{
	private bool m_adReady = false;
	
	private string AdMobId = "YOUR_ADMOB_ID";
	
	private void Start()
	{
		AdMobAndroid.createBanner("YOUR_ADMOB_AD_UNIT_ID", AdMobAndroidAd.smartBanner, AdMobAdPlacement.TopCenter);
		AdMobAndroid.hideBanner(true);
		AdMobAndroid.refreshAd ();
		AdMobAndroidManager.receivedAdEvent += AdReady;
	}
	
	void AdReady()
	{
		m_adReady = true;
	}
	
	public bool IsAdReady
	{
		get{return m_adReady;}
	}
	
	
	public void ShowAd()
	{
		m_adReady = false;
		AdMobAndroid.hideBanner(false);
	}
	
	public void NewAd()
	{
		AdMobAndroid.refreshAd();
	}
	
	public void CloseAd()
	{
		m_adReady = false;
		AdMobAndroid.hideBanner(true);
		AdMobAndroid.refreshAd();
	}
}
