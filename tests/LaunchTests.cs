/*
 * Checks what a fresh launch shows and how the ads manager picks a network. A launch should show
 * the main menu with its privacy popup and log a home screen analytics hit. An ad should come from
 * the ready network with the lowest priority number.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void LaunchOpensTheMainMenuWithThePrivacyPopup()
	{
		Scene.Launch();
		Scene.Run(0.1f);

		MainMenuScene mainMenu = Scene.Find<MainMenuScene>();
		Assert.NotNull(mainMenu);
		Assert.True(mainMenu.gdprPopup.activeSelf);
		Assert.Contains("Analytics screen view: Home Screen", PlayerLoop.Log);
	}

	[Fact]
	public void AdShownIsTheReadyOneWithTheLowestPriority()
	{
		Scene.Launch();
		AdNetworkInfo failed = new AdNetworkInfo { adPriority = 0 };
		AdNetworkInfo loading = new AdNetworkInfo { adPriority = 1 };
		AdNetworkInfo second = new AdNetworkInfo { adPriority = 3 };
		AdNetworkInfo first = new AdNetworkInfo { adPriority = 2 };
		// The networks are listed out of priority order, so the choice cannot come from list
		// position.
		Scene.Find<AdsManager>().adNetworksList = new List<AdNetworkInfo> { failed, loading, second, first };
		AdSdk.failNextLoads = 1;
		Scene.Run(0.02f);
		// The first frame loads the networks with one failure from the ad stub, and priority 1 is
		// then marked not ready by hand.
		loading.AdReady = false;

		AdSdk.failNextLoads = 1;
		// The test expects priority 2 to be shown and marked failed, so the next call falls
		// through to priority 3.
		AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
		Assert.Contains("Showing ad at MAINMENU with priority 2", PlayerLoop.Log);
		Assert.True(failed.AdFailedToLoad);
		Assert.True(first.AdFailedToLoad);

		AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
		Assert.Contains("Showing ad at MAINMENU with priority 3", PlayerLoop.Log);
		Assert.True(second.AdReady);
	}
}
