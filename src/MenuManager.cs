using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Opens the menu of each game state from its prefab. A popup opens over the current menu, which
/// keeps running; any other menu replaces all that is open.
/// </summary>
public class MenuManager : Singleton<MenuManager>
{
	/// <summary>
	/// One prefab per GameManager.GameState, in the enum's order; set in the scene.
	/// </summary>
	public GameObject[] menuPrefabs;

	/// <summary>
	/// Set while the exit prompt that Escape opened on the main menu is open.
	/// </summary>
	public bool isBackBtnPressed;

	private List<BaseMenu> openMenus = new List<BaseMenu>();

	void Start()
	{
		PushMenu(GameManager.GameState.MainMenu);
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && !isBackBtnPressed && openMenus[0] is MainMenuScene)
		{
			isBackBtnPressed = true;
			PushMenu(GameManager.GameState.ExitPopUp);
		}
	}

	public void PushMenu(GameManager.GameState state)
	{
		// A fresh copy on every push, so each visit starts anew.
		GameObject menuObject = (GameObject)Instantiate(menuPrefabs[(int)state]);
		BaseMenu menu = menuObject.GetComponent<BaseMenu>();
		if (!menu.isPopUp)
		{
			foreach (BaseMenu openMenu in openMenus)
			{
				Destroy(openMenu.gameObject);
			}
			openMenus.Clear();
		}
		openMenus.Add(menu);
	}

	/// <summary>
	/// Closes the top menu; the menu below gets its buttons back, where it has enableButtons.
	/// </summary>
	public void PopMenu()
	{
		BaseMenu top = openMenus[openMenus.Count - 1];
		openMenus.RemoveAt(openMenus.Count - 1);
		Destroy(top.gameObject);
		if (openMenus.Count > 0)
		{
			openMenus[openMenus.Count - 1].SendMessage("enableButtons");
		}
	}
}
