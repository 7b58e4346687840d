/// <summary>
/// AdsManager shows an entry's ad when its showThisAdAt matches a state here.
/// </summary>
public enum eGameStates
{
	MAINMENU
}

public enum eAdsNetworkType
{
}

public enum eAdsType
{
}
