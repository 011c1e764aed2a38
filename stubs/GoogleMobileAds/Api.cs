// Stand-in for the Google Mobile Ads SDK for Unity: no ad is fetched or shown. It keeps what was
// initialised and loaded, and the host plays a user who watches the loaded rewarded video.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static string AppId { get; private set; }

        public static void Initialize(string appId)
        {
            AppId = appId;
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition
    {
        Bottom
    }

    public class BannerView
    {
        readonly string adUnitId;
        public static string LoadedAdUnitId { get; private set; }

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            LoadedAdUnitId = adUnitId;
        }
    }

    public class Reward : EventArgs
    {
        public double Amount { get; set; }
    }

    public class RewardBasedVideoAd
    {
        internal static RewardBasedVideoAd instance;
        public static RewardBasedVideoAd Instance => instance ??= new RewardBasedVideoAd();
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// The ad unit id of the loaded video, null when none is loaded.
        /// </summary>
        public string LoadedAdUnitId { get; private set; }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            LoadedAdUnitId = adUnitId;
        }

        /// <summary>
        /// The host's part: a user watches the loaded video to the end and the ad network grants
        /// the reward. With no video loaded it does nothing.
        /// </summary>
        public void WatchToEnd(Reward reward)
        {
            if (LoadedAdUnitId == null)
            {
                return;
            }
            LoadedAdUnitId = null;
            OnAdRewarded?.Invoke(this, reward);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
