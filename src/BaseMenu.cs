using UnityEngine;

/// <summary>
/// Base of every menu and scene script. A popup opens over the current menu; any other menu
/// replaces all that is open.
/// </summary>
public class BaseMenu : MonoBehaviour
{
	public BaseButtonsMenu baseButtonsMenu;
	public bool isPopUp;
}
