using UnityEngine;

/// <summary>
/// An item of the catalogue; a daily-locked one waits for the daily bonus to unlock it.
/// </summary>
public class BaseItem : MonoBehaviour
{
	public string id;
	public bool isDailyLocked;
}
