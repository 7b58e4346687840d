// Stand-in for the ad SDK that AdsManager hands ads to: no network and no ad is drawn. A load answers
// at once, and a shown ad goes to the log.
using System;
using UnityEngine;

public static class AdSdk
{
	/// <summary>How many of the next loads find no ad to serve; only a test sets it.</summary>
	public static int failNextLoads;

	public static void LoadAd(string network, string adType, Action loaded, Action failed)
	{
		if (failNextLoads > 0)
		{
			failNextLoads--;
			Debug.Log("Ad failed to load: " + network + " " + adType);
			failed();
			return;
		}
		Debug.Log("Ad loaded: " + network + " " + adType);
		loaded();
	}

	public static void ShowAd(string network, string adType)
	{
		Debug.Log("Ad shown: " + network + " " + adType);
	}
}
