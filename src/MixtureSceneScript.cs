/*
 * Runs the mixture screen: it shows a main-menu-state ad half a second after start, logs the
 * screen view, returns to the flavour scene on Escape, and reveals the next button once the static
 * isSceneDone is set, which leads on to the bake scene.
 */
using UnityEngine;

public class MixtureSceneScript : BaseMenu
{
	public static bool isSceneDone = false;

	public AudioClip buttonClick;

	// Use this for initialization
	void Start()
	{
		Invoke("AdsDelaycallback", 0.5f);
		UniversalAnalytics.LogScreenView("Mixture Screen");
		MixtureSceneScript.isSceneDone = false;
	}

	void AdsDelaycallback()
	{
		AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			MenuManager.Instance.PushMenu(GameManager.GameState.FlavourScene);
		}

		if (isSceneDone && !baseButtonsMenu.isNextButtonVisible)
		{
			baseButtonsMenu.showNextButton();
		}

	}

	public void nextButtonCallback()
	{
		Debug.Log("nextButtonCallback button Clicked");
		audio.PlayOneShot(buttonClick);
		MenuManager.Instance.PushMenu(GameManager.GameState.BakeCookiesScene);
	}
}
