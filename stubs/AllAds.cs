// Stand-in for the game's ad manager (outside code; ad services are not rebuilt): it prints the ad that
// would be shown and does nothing more.
using System;

public class AllAds
{
	public static AllAds Instance = new AllAds ();

	public void ShowUnityAds ()
	{
		Console.WriteLine ("ad: video");
	}

	public void hideBanner ()
	{
		Console.WriteLine ("ad: banner hidden");
	}

	public void HZVidoAdsShow ()
	{
		Console.WriteLine ("ad: rewarded video");
	}

	public void ShowInterstitialAd ()
	{
		Console.WriteLine ("ad: interstitial");
	}
}
