/*
 * Checks that the ad manager, once its ids are set and one frame has passed, hands the app and
 * unit ids to the ad stubs, and that a rewarded video watched to the end pays the player and loads
 * the next reward ad.
 */
using com.Veltavex.Baseclass;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdTests : SceneTest
{
    static AdManager Ads()
    {
        AdManager ads = Make<AdManager>();
        ads.Android = "app";
        ads.BannerAndroid = "banner";
        ads.RewardAndroid = "reward";
        Engine.Frame();
        return ads;
    }

    [Fact]
    public void Job03_StartAds()
    {
        Ads();
        Assert.Equal("app", MobileAds.AppId);
        Assert.Equal("banner", BannerView.LoadedAdUnitId);
        Assert.Equal("reward", RewardBasedVideoAd.Instance.LoadedAdUnitId);
    }

    [Fact]
    public void Job04_RewardedVideo()
    {
        var tools = Tools();
        Ads();
        RewardBasedVideoAd.Instance.WatchToEnd(new Reward { Amount = 300 });
        // The 1000 set up by Tools plus the 300 reward.
        Assert.Equal(1300, Player.instance.Money);
        Assert.Equal("+$300", tools.Tip.text);
        Assert.Equal(15, tools.NormalGroup.childCount);
        Assert.Equal("reward", RewardBasedVideoAd.Instance.LoadedAdUnitId);
    }
}
