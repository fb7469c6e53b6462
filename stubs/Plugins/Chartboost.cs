// Stand-in for the Chartboost Android ad plug-in: keeps what is cached and shown; no ad service.
using System;
using System.Collections.Generic;

/// <summary>
/// Interstitials and rewarded videos cached by location and shown from the cache.
/// </summary>
public static class ChartboostAndroid
{
    #region Static variables and functions
    /// <summary>
    /// The reward a completed rewarded video pays.
    /// </summary>
    public static int RewardAmount = 0;

    private static bool m_initialized = false;
    private static int m_interstitialsShown = 0;
    private static int m_rewardedVideosShown = 0;
    private static HashSet<string> m_cachedInterstitials = new HashSet<string>();
    private static HashSet<string> m_cachedRewardedVideos = new HashSet<string>();
    #endregion

    #region Properties
    public static bool Initialized
    {
        get
        {
            return m_initialized;
        }
    }

    public static int InterstitialsShown
    {
        get
        {
            return m_interstitialsShown;
        }
    }

    public static int RewardedVideosShown
    {
        get
        {
            return m_rewardedVideosShown;
        }
    }
    #endregion

    public static void init(string _AppId, string _AppSignature, bool _ShouldRequestInterstitialsInFirstSession)
    {
        m_initialized = true;
    }

    public static void cacheInterstitial(string _Location)
    {
        m_cachedInterstitials.Add(_Location);
    }

    public static void cacheRewardedVideo(string _Location)
    {
        m_cachedRewardedVideos.Add(_Location);
    }

    public static bool hasCachedInterstitial(string _Location)
    {
        return m_cachedInterstitials.Contains(_Location);
    }

    public static bool hasCachedRewardedVideo(string _Location)
    {
        return m_cachedRewardedVideos.Contains(_Location);
    }

    /// <summary>
    /// Shows the interstitial cached at _Location, which leaves the cache; nothing when none is.
    /// </summary>
    public static void showInterstitial(string _Location)
    {
        if (m_cachedInterstitials.Remove(_Location))
        {
            m_interstitialsShown++;
        }
    }

    /// <summary>
    /// Shows the rewarded video cached at _Location, which leaves the cache and completes at once,
    /// paying RewardAmount; nothing when none is cached.
    /// </summary>
    public static void showRewardedVideo(string _Location)
    {
        if (m_cachedRewardedVideos.Remove(_Location))
        {
            m_rewardedVideosShown++;
            ChartboostAndroidManager.RaiseDidCompleteRewardedVideo(RewardAmount);
        }
    }

    /// <summary>
    /// Forgets the caches, counters, reward and every listener.
    /// </summary>
    public static void Reset()
    {
        RewardAmount = 0;
        m_initialized = false;
        m_interstitialsShown = 0;
        m_rewardedVideosShown = 0;
        m_cachedInterstitials.Clear();
        m_cachedRewardedVideos.Clear();
        ChartboostAndroidManager.ClearEvents();
    }
}

/// <summary>
/// The plug-in's events.
/// </summary>
public static class ChartboostAndroidManager
{
    #region Events
    public static event Action<int> didCompleteRewardedVideoEvent;
    #endregion

    internal static void RaiseDidCompleteRewardedVideo(int _Reward)
    {
        if (didCompleteRewardedVideoEvent != null)
        {
            didCompleteRewardedVideoEvent(_Reward);
        }
    }

    internal static void ClearEvents()
    {
        didCompleteRewardedVideoEvent = null;
    }
}
