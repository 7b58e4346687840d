/*
 * Runs the dry-ingredient step. Start resets the static done flags and scene flag, schedules an ad
 * after 0.5 s, disables the colliders on ingredients 0, 2 and 3, plays the scale tween on
 * ingredient 1 and opens flour mode. Each ingredient button plays a click only when its mode is
 * current and its ingredient is not done; this class only resets those public statics. Update
 * shows the next button once isSceneDone is set, and nextButtonCallback moves on to the eggs and
 * butter scene.
 */
using UnityEngine;

public class DryIngredientSceneScript : BaseMenu {

	public AudioClip buttonClick;

	public static bool isSceneDone = false;
	
	public GameObject [] inGameIngredients;
	public GameObject [] ingredientsButtons;
	
	public static int currentMode;	
	public static int MODE_FLOUR = 1;
	public static int MODE_SALT = 2;
	public static int MODE_SUGAR = 3;
	public static int MODE_BAKING_SODA = 4;
	public static int MODE_SPOON = 5;
	
	public static bool isFlourDone = false;
	public static bool isSaltDone = false;
	public static bool isSugarDone = false;
	public static bool isBakingSodaDone = false;
	
	void AdsDelaycallback()
	{
		AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
	}
	
	/// <summary>
	/// Statics outlive the scene, so they are cleared here; without this a second visit would start
	/// with the last visit's flags.
	/// </summary>
	void Start () {
		Invoke ("AdsDelaycallback", 0.5f);
		UniversalAnalytics.LogScreenView("DryIngredient Screen");
		isSceneDone = false;
		
		isFlourDone = false;
		isSaltDone = false;
		isSugarDone = false;
		isBakingSodaDone = false;
		
		inGameIngredients[0].GetComponent<BoxCollider>().enabled = false;
		inGameIngredients[2].GetComponent<BoxCollider>().enabled = false;
		inGameIngredients[3].GetComponent<BoxCollider>().enabled = false;
		
		inGameIngredients[1].GetComponent<TweenScale>().PlayForward();
		
		currentMode = MODE_FLOUR;
	}
	
	
	void Update(){
		if(Input.GetKeyDown (KeyCode.Escape)){
			MenuManager.Instance.PushMenu(GameManager.GameState.MainMenu);
		}

		if (isSceneDone && !baseButtonsMenu.isNextButtonVisible)
		{
			baseButtonsMenu.showNextButton();
		}					
	}

	public void FlourButtonClicked ()
	{
		// Example: with currentMode = MODE_FLOUR and isFlourDone false the click plays; once
		// isFlourDone is true the button stays silent.
		if (currentMode != MODE_FLOUR || isFlourDone)
		{
			return;
		}
		AudioSource.PlayClipAtPoint (buttonClick, new Vector3 (0, 0, 0));
		Debug.Log ("Flour button Clicked");
	}

	public void SaltButtonClicked ()
	{
		if (currentMode != MODE_SALT || isSaltDone)
		{
			return;
		}
	AudioSource.PlayClipAtPoint (buttonClick, new Vector3 (0, 0, 0));
		Debug.Log ("Salt button Clicked");
	}

	public void SugarButtonClicked ()
	{
		
		if (currentMode != MODE_SUGAR || isSugarDone)
		{
			return;
		}
		AudioSource.PlayClipAtPoint (buttonClick, new Vector3 (0, 0, 0));
		Debug.Log ("Sugar button Clicked");
	}

	public void BakingSodaButtonClicked ()
	{
		
		if (currentMode != MODE_BAKING_SODA || isBakingSodaDone)
		{
			return;
		}
		AudioSource.PlayClipAtPoint (buttonClick, new Vector3 (0, 0, 0));
		Debug.Log ("BakingSoda button Clicked");
	}
	
	public void nextButtonCallback ()
	{
		AudioSource.PlayClipAtPoint (buttonClick, new Vector3 (0, 0, 0));
		Debug.Log ("nextButtonCallback button Clicked");
		MenuManager.Instance.PushMenu(GameManager.GameState.EggsButterScene);
	}
}
