using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads an ad for each entry from the ad SDK and shows, for a game state, the ready entry with the
/// lowest adPriority number.
/// </summary>
public class AdsManager : Singleton<AdsManager>
{
	public List<AdNetworkInfo> adNetworksList;

	void Start()
	{
		foreach (AdNetworkInfo adNetwork in adNetworksList)
		{
			loadAd(adNetwork);
		}
	}

	void loadAd(AdNetworkInfo adNetwork)
	{
		adNetwork.AdReady = false;
		adNetwork.AdFailedToLoad = false;
		AdSdk.LoadAd(adNetwork.adNetworkType.ToString(), adNetwork.adType.ToString(),
			delegate { adNetwork.AdReady = true; },
			delegate { adNetwork.AdFailedToLoad = true; });
	}

	public static void ShowGameStateAd(eGameStates state)
	{
		AdsManager adsManager = Instance;
		if (adsManager == null)
		{
			return;
		}

		AdNetworkInfo adToShow = null;
		foreach (AdNetworkInfo adNetwork in adsManager.adNetworksList)
		{
			if (adNetwork.showThisAdAt == state && adNetwork.AdReady && !adNetwork.AdFailedToLoad
				&& (adToShow == null || adNetwork.adPriority < adToShow.adPriority))
			{
				adToShow = adNetwork;
			}
		}
		if (adToShow == null)
		{
			return;
		}

		Debug.Log("Showing ad at " + state + " with priority " + adToShow.adPriority);
		AdSdk.ShowAd(adToShow.adNetworkType.ToString(), adToShow.adType.ToString());
		// The shown ad is used up, so the entry loads its next one.
		adsManager.loadAd(adToShow);
	}
}
