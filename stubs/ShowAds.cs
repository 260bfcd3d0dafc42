// Stands in for the ad networks: prints the interstitial that it was asked to show.
using System;

public static class ShowAds
{
    public static void ShowUnityadd() => Console.WriteLine("ad: Unity interstitial");
    public static void ShowHeyzapp() => Console.WriteLine("ad: Heyzap interstitial");
}
