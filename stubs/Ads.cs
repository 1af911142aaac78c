// Stand-ins for the ad services (AdsManager for banners and interstitials, AdManager for placement
// ads): each request prints one line and is counted.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AdsManager
{
    public static readonly Dictionary<string, int> requests = new Dictionary<string, int>();

    internal static void Request(string what)
    {
        requests[what] = requests.GetValueOrDefault(what) + 1;
        Console.WriteLine("[ads] " + what);
    }

    public static void ShowBanner() => Request("ShowBanner");
    public static void HideBanner() => Request("HideBanner");
    public static void ShowAdmobInterstitial() => Request("ShowAdmobInterstitial");
    public static void ShowHeyzapInterstitial() => Request("ShowHeyzapInterstitial");
}

public class AdManager : MonoBehaviour
{
    public void ShowAd(string placement) => AdsManager.Request("ShowAd " + placement);
}
