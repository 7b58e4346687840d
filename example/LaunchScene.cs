// The start: builds the launch scene as the engine would load it (the GameManager object with
// DailyBonus and the daily bonus wheel, the MenuManager with the main menu's prefab) and runs its
// frames until the game quits or a few seconds of game time pass, printing the log.
using System;
using UnityEngine;

public static class LaunchScene
{
	public static void Main()
	{
		Build();
		PlayerLoop.Run(3f);
		MainMenuScene mainMenu = (MainMenuScene)UnityEngine.Object.FindObjectOfType(typeof(MainMenuScene));
		Console.WriteLine("Main menu open: " + (mainMenu != null) + ", privacy popup shown: " + (mainMenu != null && mainMenu.gdprPopup.activeSelf));
	}

	/// <summary>The launch scene; MenuManager's other prefabs are left for the caller to set.</summary>
	public static MenuManager Build()
	{
		GameObject game = new GameObject("GameManager");
		GameManager gameManager = game.AddComponent<GameManager>();
		game.AddComponent<AudioSource>();
		DailyBonus dailyBonus = game.AddComponent<DailyBonus>();
		dailyBonus.playDailyMessageObject = Child(game, "PlayDailyMessage");
		TweenPosition messageTween = dailyBonus.playDailyMessageObject.AddComponent<TweenPosition>();
		messageTween.to = new Vector3(0, 200, 0);
		messageTween.enabled = false;

		GameObject wheelObject = Child(game, "DailyBonusWheel");
		wheelObject.SetActive(false);
		DailyBonusWheel wheel = wheelObject.AddComponent<DailyBonusWheel>();
		wheel.tweenRotate = Child(wheelObject, "Wheel").AddComponent<TweenRotation>();
		wheel.tweenRotate.enabled = false;
		wheel.tweenRotate.AddOnFinished(new EventDelegate.Callback(wheel.ShowCongratualtionsText));
		wheel.congratulationText = Child(wheelObject, "CongratulationText");
		wheel.congratulationText.AddComponent<UILabel>();
		wheel.congratulationText.SetActive(false);
		wheel.disableBg = Child(wheelObject, "DisableBg");
		gameManager.dailyBonusWheel = wheelObject;

		MenuManager menuManager = new GameObject("MenuManager").AddComponent<MenuManager>();
		menuManager.menuPrefabs = new GameObject[Enum.GetValues(typeof(GameManager.GameState)).Length];
		menuManager.menuPrefabs[(int)GameManager.GameState.MainMenu] = MainMenuPrefab();
		return menuManager;
	}

	static GameObject MainMenuPrefab()
	{
		GameObject menu = new GameObject("MainMenu");
		MainMenuScene mainMenu = menu.AddComponent<MainMenuScene>();
		mainMenu.gdprPopup = Child(menu, "GDPRPopup");
		string[] buttons = { "PlayButton", "MoreFunButton", "StoreButton", "DailyBonusButton", "PrivacyButton" };
		mainMenu.buttonsList = new GameObject[buttons.Length];
		for (int i = 0; i < buttons.Length; i++)
		{
			mainMenu.buttonsList[i] = Child(menu, buttons[i]);
			mainMenu.buttonsList[i].AddComponent<BoxCollider>();
		}
		return PlayerLoop.Prefab(menu);
	}

	public static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}
}
