using com.Veltavex.Tools;
using GoogleMobileAds.Api;
using UnityEngine;
using System;

namespace com.Veltavex.Baseclass {
    public class AdManager : Singleton<AdManager> {
        public string Android;
        public string IOS;
        public string BannerAndroid;
        public string BannerIOS;
        public string RewardAndroid;
        public string RewardIOS;
        public static RewardBasedVideoAd RewardBasedVideo;
        void Start() {
            string APPID = "";
            #if UNITY_ANDROID
                APPID = Android;
            #elif UNITY_IOS
                APPID = IOS;
            #endif
            MobileAds.Initialize(APPID);

            RewardBasedVideo = RewardBasedVideoAd.Instance;

            RequestBanner();
            RequestRewardBasedVideo();

            RewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            RewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        }

        private void HandleRewardBasedVideoRewarded(object sender, Reward args) {
            int gem = (int)args.Amount;
            Player.instance.Reward(gem);
            PlayHold_Tools.instance.PlayStore(gem, 5);
        }

        private void HandleRewardBasedVideoClosed(object sender, EventArgs e) {
            RequestRewardBasedVideo();
        }

        #region Request Ad
        private void RequestBanner() {
            string APPID = "";
            #if UNITY_ANDROID
                APPID = BannerAndroid;
            #elif UNITY_IOS
                APPID = BannerIOS;
            #endif
            BannerView bannerView = new BannerView(APPID, AdSize.SmartBanner, AdPosition.Bottom);
            AdRequest request = new AdRequest.Builder().Build();
            bannerView.LoadAd(request);
        }

        private void RequestRewardBasedVideo() {
            string APPID = "";
            #if UNITY_ANDROID
                APPID = RewardAndroid;
            #elif UNITY_IOS
                APPID = RewardIOS;
            #endif
            AdRequest request = new AdRequest.Builder().Build();
            RewardBasedVideo.LoadAd(request, APPID);
        }
        #endregion
    }
}
