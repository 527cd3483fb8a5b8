// Stand-in for the ad service: shows no ad, only prints that one was asked for.
public static class GoogleMobileAd
{
	public static void ShowInterstitialAd() => System.Console.WriteLine("GoogleMobileAd: interstitial ad asked for");
}
