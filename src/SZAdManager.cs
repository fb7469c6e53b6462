/*
 * Drives the ad schedule. Start reads the stored ads-off setting, starts a web request for banner
 * wait bounds and caches a Chartboost interstitial and rewarded video. While ads are on and the
 * GameManager singleton is alive, Update starts the DisplayAd coroutine once, and that coroutine
 * re-shows the top banner at random intervals for as long as it runs. Once the GameManager is
 * gone, Update shows a square ad once. With ads off, it destroys the banner every frame.
 */
using UnityEngine;
using System.Collections;

public class SZAdManager : JabSingleton<SZAdManager>
{

	/// <summary>
	/// Static, and nothing here sets it back to true, so once Start turns it off it stays off for
	/// the rest of the run.
	/// </summary>
	public static bool DoAds = true;
		
	WWW AdDisplay = null;
	bool TimeSetFromServer = false;
	float MinWait =  20.0f;
	float MaxWait = 30.0f;
	
	bool m_firstAdToShow = true;
	
	private bool m_inLoading = true;
	
	void Start()
	{
		print(DoAds);
		if(DoAds)
		{
			// Any nonzero stored value turns ads off. A missing key reads as 0, which leaves ads
			// on.
			DoAds = PlayerPrefs.GetInt("net.ixdalor.satanszombies.disableads",0) == 0;
			if(!DoAds)
			{
				JabSingleton<JabAdManager>.Instance.DestroyAdBanner();
					
			}
		}
		
		// The request runs in the background. DisplayAd looks at it only on its first run.
		AdDisplay = new WWW("http://stats.example/stats2.php?deviceid=" + SystemInfo.deviceUniqueIdentifier);
		
		ChartboostAndroidManager.didCompleteRewardedVideoEvent += FinishedRewardVideo;
		
	    ChartboostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", true);
		ChartboostAndroid.cacheInterstitial("fullscreen");
	    ChartboostAndroid.cacheRewardedVideo("None");	
		
		
	}
	
	public void FinishedRewardVideo(int _Amount)
	{
		JabSingleton<GameManager>.Instance.CashAmount += _Amount;
	}
	
	
	public void PrepareFullScreen()
	{
		ChartboostAndroid.cacheRewardedVideo("None");
		ChartboostAndroid.cacheInterstitial("fullscreen");
		
	}
	
	public void DisplayFullScreenAd()
	{
		
		// Random.Range with int bounds excludes the upper bound, so it yields 0, 1 or 2. A cached
		// rewarded video is shown about one time in three. Otherwise a cached interstitial is
		// shown, and if neither is cached nothing is shown.
		if(ChartboostAndroid.hasCachedRewardedVideo("None") && Random.Range(0,3) == 1)
		{
			ChartboostAndroid.showRewardedVideo("None");
		}
		else if(ChartboostAndroid.hasCachedInterstitial("fullscreen"))
		{
			ChartboostAndroid.showInterstitial("fullscreen");
		}
		// Both ad types are cached again after every call, whether or not anything was shown.
		PrepareFullScreen();
		JabSingleton<JabAdManager>.Instance.PrepareFullScreenAd();
	}

	
	void SetAds()
	{
		print("#################### PREPARING ADS");
		bool display = true;
		if(display)
			StartCoroutine(DisplayAd());
	}
	
	IEnumerator DisplayAd()
	{
		
		
		print("DISPLAYING AD!?");
		if(!TimeSetFromServer)
		{
			TimeSetFromServer = true;
			// TimeSetFromServer is already true, so if the request hasn't finished by now, the
			// 20–30 second defaults are kept for good.
			if(AdDisplay.error == null && AdDisplay.isDone)
			{
				try
				{
					// A reply of "12 # 25" becomes "12#25", giving MinWait 12 and MaxWait 25. A
					// parse error or a missing second field is caught. In that case MaxWait keeps
					// its default, and MinWait keeps its default unless the first field already
					// parsed.
					string toUse = AdDisplay.text.Replace(" ",string.Empty);
					
					string[] split = toUse.Split('#');
					
					MinWait = float.Parse(split[0]);
					MaxWait = float.Parse(split[1]);
				}
				catch(System.Exception _E)
				{
					print(_E.Message + " ERROR INVALID PARSING STUFF##################");
				}
			}
			else if( AdDisplay.error != null)
			{
				print(AdDisplay.error);
			}
		}
		
		JabSingleton<JabAdManager>.Instance.DestroyAdBanner();
		// The first banner appears as soon as the old one is destroyed. Later banners wait a
		// random 1–5 seconds after it.
		if(m_firstAdToShow)
		{
			m_firstAdToShow = false;
			JabSingleton<JabAdManager>.Instance.DisplayTopBanner();
		}
		else
		{
			yield return new WaitForSeconds(JabMath.RandomFloatInRange(1.0f,5.0f));
			JabSingleton<JabAdManager>.Instance.DisplayTopBanner();
		}
		
		yield return new WaitForSeconds(JabMath.RandomFloatInRange(MinWait,MaxWait));
		
		// Starts a new coroutine for the next cycle instead of looping, so the schedule continues
		// without end.
		StartCoroutine(DisplayAd());
    }
	
	private bool m_displayedSquareAd = false;
	// Update is called once per frame
	void Update () 
	{
	    if(DoAds && JabSingleton<GameManager>.IsAlive)
		{
			// m_inLoading makes SetAds, and so the banner cycle, start only once.
			if(m_inLoading)
			{
				JabSingleton<JabAdManager>.Instance.DestroyAdBanner();
				m_inLoading = false;
				
				SetAds();
			}
		}
		else if(DoAds && !JabSingleton<GameManager>.IsAlive)
		{
			if(!m_displayedSquareAd)
			{
				m_displayedSquareAd = true;
				print("display squared ad");
				JabSingleton<JabAdManager>.Instance.DisplaySquareAd();
			}
		}
		else if(!DoAds)
		{
			JabSingleton<JabAdManager>.Instance.DestroyAdBanner();
		}
		
	}
}
