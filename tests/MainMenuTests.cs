/*
 * Drives the main menu through its button handlers and the Escape key. Results are read from the
 * scene, the game manager's flags and the captured log. Covered are: the privacy popup staying
 * dismissed across a relaunch, and Play replacing the menu with a copy of the first step. Also
 * covered are the logged link and analytics actions, the store popup opening once and giving the
 * buttons back on every close path, the exit prompt, and the daily bonus wheel.
 */
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

public class MainMenuTests
{
	static MainMenuScene Open()
	{
		Scene.Launch();
		Scene.Run(0.1f);
		return Scene.Find<MainMenuScene>();
	}

	/// <summary>
	/// True only when the collider of every listed button is enabled again, meaning the menu takes
	/// input once more.
	/// </summary>
	static bool ButtonsOn(MainMenuScene menu)
	{
		return System.Array.TrueForAll(menu.buttonsList, button => button.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void PrivacyOkHidesThePopupForGood()
	{
		MainMenuScene menu = Open();
		menu.OnPrivacyClick();
		menu.PrivacyButtonClicked();
		Assert.Contains("Application.OpenURL: https://sites.google.com/view/eldenex", PlayerLoop.Log);
		Assert.Contains("Analytics event: GAMEPLAY / BUTTON / PRIVACYPOLICY / 0", PlayerLoop.Log);

		menu.OnOkClicked();
		Assert.False(menu.gdprPopup.activeSelf);

		// Relaunching with the same prefs file means the dismissal only holds if it was saved.
		Scene.Launch(true);
		Scene.Run(0.1f);
		Assert.False(Scene.Find<MainMenuScene>().gdprPopup.activeSelf);
	}

	[Fact]
	public void PlayOpensAFreshDryIngredientsStep()
	{
		Open().PlayButtonClicked();
		Scene.Run(0.1f);

		DryIngredientSceneScript step = Scene.Find<DryIngredientSceneScript>();
		Assert.NotNull(step);
		// The running step must be a new object rather than the prefab itself, and the main menu
		// must be gone.
		Assert.NotSame(MenuManager.Instance.menuPrefabs[(int)State.DryIngredientsScene], step.gameObject);
		Assert.Null(Scene.Find<MainMenuScene>());
	}

	[Fact]
	public void MoreFunAndFeedbackAreLogged()
	{
		MainMenuScene menu = Open();
		menu.MoreFunButtonClicked();
		menu.YesFeedbackButtonClicked();

		Assert.Contains("Analytics event: GAMEPLAY / BUTTON / MOREFUN / 0", PlayerLoop.Log);
		Assert.Contains("Analytics event: NETWORKING / SHARE / MOREFUN / 0", PlayerLoop.Log);
		Assert.Contains("Application.OpenURL: market://details?id=com.example.cookiemaker", PlayerLoop.Log);
	}

	[Fact]
	public void StoreOpensOnceOverTheMenuAndEveryCloseGivesTheButtonsBack()
	{
		MainMenuScene menu = Open();
		// Every close handler the store popup answers to. Each one must clear isStoreOpen and
		// start the slide-out tween. Within 0.1 s the popup must be gone and the menu buttons
		// enabled again.
		string[] closes = { "crossButtonCallBack", "unlockEverythingCallBack", "unlockFlavourCallBack", "unlockFruitsCallBack",
			"unlockIcingCallBack", "unlockNutCallBack", "unlockSprinkleCallBack" };
		foreach (string close in closes)
		{
			// Clicked twice on purpose. Exactly one popup must appear over the main menu, which
			// stays in the scene with its buttons disabled.
			menu.StoreButtonClicked();
			menu.StoreButtonClicked();
			Scene.Run(0.1f);
			Assert.Equal(1, Scene.Count<StorePopUp>());
			Assert.NotNull(Scene.Find<MainMenuScene>());
			Assert.False(menu.buttonsList[0].GetComponent<BoxCollider>().enabled);

			StorePopUp store = Scene.Find<StorePopUp>();
			store.SendMessage(close);
			Assert.False(GameManager.Instance.isStoreOpen);
			Assert.True(store.GetComponent<TweenPosition>().enabled);
			Scene.Run(0.1f);
			Assert.Null(Scene.Find<StorePopUp>());
			Assert.True(ButtonsOn(menu));
		}
	}

	[Fact]
	public void EscapeAsksBeforeQuitting()
	{
		MainMenuScene menu = Open();
		// Escape pauses the game behind an exit popup, and the store button must do nothing while
		// the popup is open.
		PlayerLoop.PressKey(KeyCode.Escape);
		Scene.Run(0.1f);
		ExitPopUp exit = Scene.Find<ExitPopUp>();
		Assert.NotNull(exit);
		Assert.True(GameManager.Instance.isPaused);
		menu.StoreButtonClicked();
		Assert.Null(Scene.Find<StorePopUp>());

		// No closes the popup and resumes. After a store visit, a second Escape followed by Yes
		// must end the host's loop.
		exit.ExitPopUpNoBtnCallback();
		Assert.Null(Scene.Find<ExitPopUp>());
		Assert.False(GameManager.Instance.isPaused);
		menu.StoreButtonClicked();
		Scene.Run(0.1f);
		Scene.Find<StorePopUp>().crossButtonCallBack();

		PlayerLoop.PressKey(KeyCode.Escape);
		Scene.Run(0.1f);
		Scene.Find<ExitPopUp>().ExitPopUpYesBtnCallback();
		Assert.True(PlayerLoop.HasQuit);
	}

	[Fact]
	public void DailyBonusButtonOpensTheWheel()
	{
		Open().DailyBonusButtonClicked();
		Assert.True(GameManager.Instance.dailyBonusWheel.activeSelf);
	}
}
