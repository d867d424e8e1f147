// Stand-in for the ad network: no ad is shown here, and the interstitial reports itself closed at once.
using UnityEngine;

public class AdsController
{
	public static bool is_close_interstitial;

	public static void showInterstitial()
	{
		Debug.Log("Interstitial: no ad here");
		is_close_interstitial = true;
	}
}
