// Stand-ins for the ad SDKs (AdMob's demo script, Chartboost, Unity Ads), which are not rebuilt: each call
// prints one line that names it and its argument, and shows no ad.
using System;

public class GoogleMobileAdsDemoScript : UnityEngine.MonoBehaviour
{
    public void RequestBanner() => Console.WriteLine("AdMob RequestBanner");
    public void RequestInterstitial() => Console.WriteLine("AdMob RequestInterstitial");
    public void ShowInterstitial() => Console.WriteLine("AdMob ShowInterstitial");
}

namespace ChartboostSDK
{
    public enum CBLocation { HomeScreen }

    public static class Chartboost
    {
        public static void showInterstitial(CBLocation location) => Console.WriteLine("Chartboost showInterstitial " + location);
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Initialize(string gameId, bool testMode) => Console.WriteLine($"Unity Ads Initialize {gameId} {testMode}");
        public static void Show() => Console.WriteLine("Unity Ads Show");
    }
}
