/*
 * Holds one ad slot's settings (the game state that shows it, its network, type and priority) plus
 * runtime ready and failed-to-load flags.
 */
using UnityEngine;


[System.Serializable]
public class AdNetworkInfo  {
	
	public eGameStates showThisAdAt;
	
	public eAdsNetworkType adNetworkType;
	public eAdsType adType;
	
	public int adPriority;
	
	bool adReady = false;
	bool adFailedToLoad = false; 

	public bool AdReady {
		get {
			return adReady;
		}
		set {
			adReady = value;
		}
	}


	public bool AdFailedToLoad {
		get {
			return adFailedToLoad;
		}
		set {
			adFailedToLoad = value;
		}
	}
}
