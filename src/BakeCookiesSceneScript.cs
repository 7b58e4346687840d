using UnityEngine;

/// <summary>
/// Baking step: the tray is dragged into the oven, then the bake tool is held on the oven until the
/// raw cookies have faded into baked ones.
/// </summary>
public class BakeCookiesSceneScript : ToolMenu
{
	public ToolScript trayTool;
	public ToolScript bakeTool;
	public AudioClip buttonClick;

	public static bool isSceneDone = false;

	public static int currentMode;
	public static int MODE_TRAY = 1;
	public static int MODE_BAKE = 2;

	void Start()
	{
		UniversalAnalytics.LogScreenView("BakeCookies Screen");
		currentMode = MODE_TRAY;
		isSceneDone = false;
		// Clears the previous scene's static done flag so its next button does not appear at once
		// when the player goes back with Escape.
		MixtureSceneScript.isSceneDone = false;
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			MenuManager.Instance.PushMenu(GameManager.GameState.MixtureScene);
		}

		if (isSceneDone && !baseButtonsMenu.isNextButtonVisible)
		{
			baseButtonsMenu.showNextButton();
		}
	}

	public override bool CheckToolMode(ToolScript tool)
	{
		return (tool == trayTool && currentMode == MODE_TRAY) || (tool == bakeTool && currentMode == MODE_BAKE);
	}

	/// <summary>
	/// The tray reached the oven: baking starts and its progress bar shows.
	/// </summary>
	public override void ToolHitsDestination()
	{
		currentMode = MODE_BAKE;
		prorgressBar.gameObject.SetActive(true);
	}

	public override void showItem(GameObject itemObject)
	{
		itemObject.GetComponent<UISprite>().alpha += 0.005f;
	}

	public override void hideItem(GameObject itemObject)
	{
		itemObject.GetComponent<UISprite>().alpha -= 0.005f;
	}

	/// <summary>
	/// Baking is done.
	/// </summary>
	public override void unselectMode()
	{
		currentMode = -1;
		isSceneDone = true;
	}

	public void toolPressed()
	{
		isToolPressed = true;
	}

	public void toolReleased()
	{
		isToolPressed = false;
	}

	public void nextButtonCallback()
	{
		audio.PlayOneShot(buttonClick);
		Debug.Log("nextButtonCallback button Clicked");
		MenuManager.Instance.PushMenu(GameManager.GameState.DecorationScene);
	}
}
