// Stand-ins for the ad services (ConsoliAds, the AdMob big banner and rewarded video): each prints what it
// would show; no ad is shown.
using System;

public enum BigBannerPosition { Left }

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();
    public string supportEmail;

    public void ShowInterstitial(int sceneIndex)
    {
        Console.WriteLine("Ad: interstitial " + sceneIndex);
    }

    public void ShowBanner(int sceneIndex)
    {
        Console.WriteLine("Ad: banner " + sceneIndex);
    }
}

public class AdmobBigBannerAd
{
    public static readonly AdmobBigBannerAd Instance = new AdmobBigBannerAd();

    public void showBigBanner(BigBannerPosition position)
    {
        Console.WriteLine("Ad: big banner " + position);
    }

    public void hideBigBanner()
    {
        Console.WriteLine("Ad: big banner hidden");
    }
}

public static class AdsUtility
{
    public static void showRewardedVideo()
    {
        Console.WriteLine("Ad: rewarded video");
    }
}
