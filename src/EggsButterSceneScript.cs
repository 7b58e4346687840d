/*
 * Runs the eggs, butter and vanilla step in the same pattern as the dry-ingredient scene. Start
 * clears the static done flags, this scene's isSceneDone and DryIngredientSceneScript.isSceneDone,
 * turns on the scale tweens of the first button and of ingredient 1, stops dragging and colliders
 * on ingredients 0 and 2, and opens egg mode. Each button acts only in its own mode and before its
 * ingredient is done. Escape returns to the dry ingredients scene, and next goes on to the flavour
 * scene.
 */
using UnityEngine;

public class EggsButterSceneScript : BaseMenu {

	public AudioClip buttonClick;

	public GameObject handIndicator;
	public GameObject [] inGameIngredients;
	public GameObject [] ingredientsButtons;
	public static bool isSceneDone = false;
	
	public static int currentMode;	
	public static int MODE_EGG = 1;
	public static int MODE_BUTTER = 2;
	public static int MODE_VANILLA = 3;
	public static int MODE_SPOON = 4;
	
	public static bool isEggDone = false;
	public static bool isButterDone = false;
	public static bool isVanillaDone = false;
	
	void Start () {
		UniversalAnalytics.LogScreenView("EggButter Screen");
		isSceneDone = false;

		isEggDone = false;
		isButterDone = false;
		isVanillaDone = false;
		ingredientsButtons[0].GetComponent<TweenScale>().enabled = true;
		inGameIngredients[0].GetComponent<UIDragObject>().enabled = false;
		inGameIngredients[2].GetComponent<UIDragObject>().enabled = false;
		inGameIngredients[0].GetComponent<BoxCollider>().enabled = false;
		inGameIngredients[2].GetComponent<BoxCollider>().enabled = false;
		inGameIngredients[1].GetComponent<TweenScale>().enabled = true;
		
		// Also clears the dry-ingredient scene's static flag, which that scene's Update reads to
		// show its next button.
		DryIngredientSceneScript.isSceneDone = false;
		currentMode = MODE_EGG;
	}
	
	
	
	
	void Update(){
		if(Input.GetKeyDown (KeyCode.Escape)){
			MenuManager.Instance.PushMenu(GameManager.GameState.DryIngredientsScene);
		}
		if (isSceneDone && !baseButtonsMenu.isNextButtonVisible)
		{
			baseButtonsMenu.showNextButton();
		}			
	}

	/// <summary>
	/// Fades in ingredient 1 and shows the hand indicator; this repeats on each tap while egg mode
	/// is open and isEggDone is false.
	/// </summary>
	public void EggButtonClicked ()
	{
		if (currentMode != MODE_EGG || isEggDone)
		{
			return;
		}
	
		inGameIngredients[1].SetActive(true);
		inGameIngredients[1].GetComponent<TweenAlpha>().PlayForward();
		audio.PlayOneShot(buttonClick);
		handIndicator.SetActive(true);
		Debug.Log ("Egg button Clicked");
	}

	public void ButterButtonClicked ()
	{
		
		if (currentMode != MODE_BUTTER || isButterDone)
		{
			return;
		}
		audio.PlayOneShot(buttonClick);
		Debug.Log ("Butter button Clicked");
	}

	public void VanillaButtonClicked ()
	{
		
		if (currentMode != MODE_VANILLA || isVanillaDone)
		{
			return;
		}
		audio.PlayOneShot(buttonClick);
		Debug.Log ("Vanilla button Clicked");
	}

	public void nextButtonCallback ()
	{
		audio.PlayOneShot(buttonClick);
		Debug.Log ("nextButtonCallback button Clicked");
		MenuManager.Instance.PushMenu(GameManager.GameState.FlavourScene);
	}
	
}
