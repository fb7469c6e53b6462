/*
 * Runs the game's ad, reward and purchase scripts against the engine stubs and checks their timing
 * and state through counters on the ad-network classes. Loaded points http_proxy at a one-shot
 * local TCP server that answers the manager's first web request with a chosen status, then waits
 * for that request to finish. Gaps steps frames and turns the moments when a new ad loads into
 * intervals. The proxy variable is process-wide, so each test instance saves it and Dispose puts
 * it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AdTests : Scene
    {
        readonly string m_proxy = Environment.GetEnvironmentVariable("http_proxy");

        public override void Dispose()
        {
            Environment.SetEnvironmentVariable("http_proxy", m_proxy);
            base.Dispose();
        }

        [Fact]
        public void BannerRotatesOnServerTimingsRewardToCashFlagTurnsAdsOff()
        {
            SZAdManager ads = Loaded("200 OK");
            Assert.Equal(AdMobAndroidAd.mediumRectangle, AdMobAndroid.BannerType);
            float[] gaps = Gaps(30.0f);
            Assert.True(gaps.Length >= 3);
            Assert.All(gaps, _Gap => Assert.InRange(_Gap, 3.0f, 8.0f));
            ChartboostAndroid.RewardAmount = 25;
            int calls = 0;
            // calls counts the DisplayFullScreenAd calls. The reward check short-circuits first,
            // so calls is not bumped again once a rewarded video shows. If the reward comes on the
            // 4th call, calls is 4 and the assertion needs 3 interstitials, one from every earlier
            // call.
            while (ChartboostAndroid.RewardedVideosShown == 0 && calls++ < 30)
            {
                ads.DisplayFullScreenAd();
            }
            Assert.Equal(calls, ChartboostAndroid.InterstitialsShown + 1);
            Assert.Equal(25, JabSingleton<GameSettings>.Instance.TotalSavedCash);
            PlayerPrefs.SetInt("net.ixdalor.satanszombies.disableads", 1);
            UnityEngine.Object.Destroy(ads.gameObject);
            // Destroy takes effect at the end of a frame, so one frame runs before the replacement
            // manager is made.
            Frames(1);
            Make<SZAdManager>();
            Frames(2);
            Assert.False(AdMobAndroid.HasBanner);
        }

        [Fact]
        public void FailedStatsRequestKeeps20To30SecondBanners()
        {
            Loaded("500 Internal Server Error");
            float[] gaps = Gaps(70.0f);
            Assert.NotEmpty(gaps);
            Assert.All(gaps, _Gap => Assert.InRange(_Gap, 21.0f, 35.0f));
        }

        [Fact]
        public void FullScreenAdLoadsHiddenShowsAndReloadsOnClose()
        {
            JabAdMobFullScreen ad = Make<JabAdMobFullScreen>();
            Frames(2);
            Assert.True(AdMobAndroid.BannerHidden);
            Assert.True(ad.IsAdReady);
            ad.ShowAd();
            Assert.False(AdMobAndroid.BannerHidden || ad.IsAdReady);
            ad.CloseAd();
            Assert.True(AdMobAndroid.BannerHidden);
            ad.NewAd();
            Assert.Equal(3, AdMobAndroid.AdsLoaded);
        }

        [Fact]
        public void PurchaseRequestIsLogged()
        {
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            Make<JabInAppPurchase>().PurchaseProduct("shells");
            Console.SetOut(console);
            Assert.Contains("PURCHASE shells", log.ToString());
        }

        static SZAdManager Loaded(string _Status)
        {
            // Port 0 lets the system choose a free port, and LocalEndpoint then supplies it for
            // the proxy URL.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Environment.SetEnvironmentVariable("http_proxy", "http://" + listener.LocalEndpoint);
            ThreadPool.QueueUserWorkItem(_State =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    StreamReader reader = new StreamReader(client.GetStream());
                    // Reads request lines up to the blank line that ends the headers, so the reply
                    // is sent only after the whole request has arrived.
                    while (!string.IsNullOrEmpty(reader.ReadLine()))
                    {
                    }
                    // Content-Length matches the three-byte body, and Connection: close ends the
                    // exchange after it.
                    new StreamWriter(client.GetStream()) { AutoFlush = true }.Write("HTTP/1.1 " + _Status + "\r\nContent-Length: 3\r\nConnection: close\r\n\r\n2#3");
                }
                listener.Stop();
            });
            SZAdManager ads = Make<SZAdManager>();
            Frames(1);
            WWW request = (WWW)typeof(SZAdManager).GetField("AdDisplay", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ads);
            // The reply is written on a pool thread, so the test polls isDone for up to five
            // seconds and fails if the request never completes.
            Assert.True(SpinWait.SpinUntil(() => request.isDone, 5000));
            Make<GameManager>();
            return ads;
        }

        static float[] Gaps(float _Seconds)
        {
            List<float> shown = new List<float>();
            for (int loaded = AdMobAndroid.AdsLoaded; Time.time < _Seconds; EngineHost.Frame())
            {
                if (AdMobAndroid.AdsLoaded > loaded)
                {
                    loaded = AdMobAndroid.AdsLoaded;
                    shown.Add(Time.time);
                }
            }
            // Zipping the load times with themselves shifted by one gives the gaps: loads at 4, 9
            // and 15 give gaps of 5 and 6.
            return shown.Zip(shown.Skip(1), (_First, _Next) => _Next - _First).ToArray();
        }
    }
}
