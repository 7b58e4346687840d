/*
 * Plays each cookie-making step of the game in a simulated scene under xUnit. Open starts the
 * scene and pushes one step's menu state, and each test then drags items onto pan colliders and
 * advances simulated time with Scene.Run. Static fields on the step classes, such as currentMode
 * and isSceneDone, are read to see how far a step has got. Next then presses the step's next
 * button and checks that the following step has replaced it.
 */
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

public class StepTests
{
	/// <summary>
	/// Starts the scene, sets the first flavour as selected before pushing the state, and returns
	/// the step component found after a short run.
	/// </summary>
	internal static T Open<T>(State state) where T : BaseMenu
	{
		Scene.Launch();
		Scene.Run(0.1f);
		GameManager.Instance.selectedFlavour = GameManager.Instance.FlavoursList[0];
		MenuManager.Instance.PushMenu(state);
		Scene.Run(0.1f);
		return Scene.Find<T>();
	}

	/// <summary>
	/// Needs the next button to be active, then calls nextButtonCallback by name through
	/// SendMessage. It asserts that T now exists and that no object of the old step's type is left.
	/// </summary>
	internal static void Next<T>(BaseMenu step) where T : BaseMenu
	{
		Scene.Run(0.1f);
		Assert.True(step.baseButtonsMenu.nextButton.activeSelf);
		step.SendMessage("nextButtonCallback");
		Scene.Run(0.1f);
		Assert.NotNull(Scene.Find<T>());
		Assert.Null(UnityEngine.Object.FindObjectOfType(step.GetType()));
	}

	[Fact]
	public void DryIngredientsGoInTurnThenTheSpoonFillsTheBar()
	{
		DryIngredientSceneScript step = Open<DryIngredientSceneScript>(State.DryIngredientsScene);
		PanColliderScript pan = Scene.Find<PanColliderScript>();
		GameObject[] items = step.inGameIngredients;

		// Dropping slot 2 first leaves isSugarDone false, so the items have to go in a set order.
		Scene.Drag(items[2], pan.gameObject);
		Assert.False(DryIngredientSceneScript.isSugarDone);

		// Each drop gets seven simulated seconds before the next one. After the fourth drop the
		// mode is MODE_SPOON and the progress bar shows.
		foreach (int slot in new[] { 1, 0, 2, 3 })
		{
			Scene.Drag(items[slot], pan.gameObject);
			Scene.Run(7f);
		}
		Assert.Equal(DryIngredientSceneScript.MODE_SPOON, DryIngredientSceneScript.currentMode);
		Assert.True(pan.progressBar.activeSelf);

		pan.spoonHolded();
		Scene.Drag(pan.spoon, pan.gameObject);
		// Holds the spoon over the pan until isSceneDone turns true. The bar must then read 1 to
		// two decimal places.
		Scene.Stay(pan.spoon, pan.gameObject, () => DryIngredientSceneScript.isSceneDone);
		Assert.Equal(1f, pan.progressBar.GetComponent<UIProgressBar>().value, 2);
		Next<EggsButterSceneScript>(step);

		// Reopening this step and pressing Escape must lead to the main menu with no exit popup.
		MenuManager.Instance.PushMenu(State.DryIngredientsScene);
		Scene.Run(0.1f);
		PlayerLoop.PressKey(KeyCode.Escape);
		Scene.Run(0.1f);
		Assert.NotNull(Scene.Find<MainMenuScene>());
		Assert.Null(Scene.Find<ExitPopUp>());
	}

	[Fact]
	public void EggBreaksThenButterVanillaAndStirring()
	{
		EggsButterSceneScript step = Open<EggsButterSceneScript>(State.EggsButterScene);
		PanCollider_EggsButterScript pan = Scene.Find<PanCollider_EggsButterScript>();
		GameObject[] items = step.inGameIngredients;

		// The egg button shows the hand indicator. Dropping slot 1 changes its texture to
		// breakEgg, and after 3.5 seconds the mode is MODE_BUTTER.
		step.EggButtonClicked();
		Assert.True(step.handIndicator.activeSelf);
		Scene.Drag(items[1], pan.gameObject);
		Assert.Equal("breakEgg", items[1].GetComponent<UITexture>().mainTexture.name);
		Scene.Run(3.5f);
		Assert.Equal(EggsButterSceneScript.MODE_BUTTER, EggsButterSceneScript.currentMode);

		Scene.Drag(items[0], pan.gameObject);
		Scene.Run(6f);
		Scene.Drag(items[2], pan.gameObject);
		Scene.Run(6f);
		Assert.Equal(EggsButterSceneScript.MODE_SPOON, EggsButterSceneScript.currentMode);

		Scene.Drag(pan.spoon, pan.gameObject);
		Scene.Stay(pan.spoon, pan.gameObject, () => EggsButterSceneScript.isSceneDone);
		Next<FlavourSceneScript>(step);
	}

	[Fact]
	public void FreeFlavourIsChosenLockedOneOpensTheStore()
	{
		FlavourSceneScript step = Open<FlavourSceneScript>(State.FlavourScene);
		PanCollider_FlavourScript pan = Scene.Find<PanCollider_FlavourScript>();
		// The selection is cleared so the test can check that the locked almond click leaves it
		// null.
		GameManager.Instance.selectedFlavour = null;

		// Lock 0 is active, so the almond click opens the store instead of selecting.
		Assert.True(step.lockObjects[0].activeSelf);
		step.AlmondButtonClicked();
		Scene.Run(0.1f);
		Assert.NotNull(Scene.Find<StorePopUp>());
		Assert.Null(GameManager.Instance.selectedFlavour);
		Scene.Find<StorePopUp>().crossButtonCallBack();

		step.PeanutButtonClicked();
		Assert.Same(GameManager.Instance.FlavoursList[3], GameManager.Instance.selectedFlavour);
		Assert.Equal("Peanut", step.inPanIngredients[0].GetComponent<UITexture>().mainTexture.name);
		Assert.Equal("Peanut", step.inPanIngredients[1].GetComponent<UITexture>().mainTexture.name);
		// Clearing isDailyLocked on entry 4 and running a frame lets the walnut click replace the
		// texture of in-pan item 1.
		GameManager.Instance.FlavoursList[4].isDailyLocked = false;
		Scene.Run(0.1f);
		step.WalnutButtonClicked();
		Assert.Equal("Walnut", step.inPanIngredients[1].GetComponent<UITexture>().mainTexture.name);

		pan.spoonHolded();
		Scene.Drag(pan.spoon, pan.gameObject);
		Scene.Stay(pan.spoon, pan.gameObject, () => FlavourSceneScript.isSceneDone);
		Next<MixtureSceneScript>(step);
	}

	[Fact]
	public void MixtureTakesOneSpoonfulForEachOfFourSpots()
	{
		MixtureSceneScript step = Open<MixtureSceneScript>(State.MixtureScene);
		PanCollider_MixtureSceeneScript spoon = Scene.Find<PanCollider_MixtureSceeneScript>();

		// Spot i takes a scoop from inPanMixture and a drop on Cookie(i+1). The extra drag to
		// Cookie4 must not fill spot 3 early: for i = 0, spot 3 stays off.
		for (int i = 0; i < 4; i++)
		{
			Scene.Drag(spoon.gameObject, spoon.inPanMixture);
			Scene.Drag(spoon.gameObject, Scene.Child(step, "Cookie" + (i + 1)));
			Scene.Drag(spoon.gameObject, Scene.Child(step, "Cookie4"));
			Assert.True(spoon.inTrayCookies[i].activeSelf);
			Assert.Equal(i == 3, spoon.inTrayCookies[3].activeSelf);
		}
		Assert.True(MixtureSceneScript.isSceneDone);
		Next<BakeCookiesSceneScript>(step);
	}

	[Fact]
	public void DecorationsFromTheGridThenTheEndFrame()
	{
		DecorationSceneScript step = Open<DecorationSceneScript>(State.DecorationScene);
		Assert.Equal("ChocolateChip", step.Cookies.GetComponent<UITexture>().mainTexture.name);

		step.IcingButtonClicked();
		Scene.Run(1.1f);
		// After the icing button and 1.1 seconds, only grid items 2 and 3 show locks.
		Assert.Equal(new[] { false, false, true, true }, System.Array.ConvertAll(step.gridItemsLocks, item => item.activeSelf));
		// Clicking locked item 2 opens the store and turns off the first button's collider and the
		// home collider until the store is closed.
		step.gridItemClicked(step.gridItems[2].GetComponent<Decoration>());
		Scene.Run(0.1f);
		Assert.NotNull(Scene.Find<StorePopUp>());
		Assert.False(step.buttonsList[0].GetComponent<BoxCollider>().enabled);
		Assert.False(step.baseButtonsMenu.HomeButton.GetComponent<BoxCollider>().enabled);
		Scene.Find<StorePopUp>().crossButtonCallBack();
		Scene.Run(0.1f);
		Assert.True(step.baseButtonsMenu.HomeButton.GetComponent<BoxCollider>().enabled);

		step.IcingButtonClicked();
		Scene.Run(1.1f);
		step.gridItemClicked(step.gridItems[0].GetComponent<Decoration>());
		Assert.Equal("1", step.InGameObjects[2].GetComponent<UITexture>().mainTexture.name);
		// One icing is not enough: the next button appears only after a nut is also chosen.
		Assert.False(step.baseButtonsMenu.nextButton.activeSelf);
		step.NutButtonClicked();
		Scene.Run(1.1f);
		step.gridItemClicked(step.gridItems[1].GetComponent<Decoration>());
		Assert.True(step.InGameObjects[1].activeSelf);
		Assert.True(step.baseButtonsMenu.nextButton.activeSelf);

		// After 0.6 seconds the rate panel, the frame and an ad log line appear. Choosing No hides
		// the panel and opens no URL.
		step.nextButtonCallback();
		Scene.Run(0.6f);
		Assert.True(step.rateUsPanel.activeSelf);
		Assert.True(step.frame.activeSelf);
		Assert.Contains("Showing ad at MAINMENU with priority 0", PlayerLoop.Log);
		step.OnrateUSNoClicked();
		Assert.False(step.rateUsPanel.activeSelf);
		Assert.DoesNotContain(PlayerLoop.Log, line => line.StartsWith("Application.OpenURL"));
	}
}
