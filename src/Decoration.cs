using UnityEngine;

/// <summary>
/// A flavour or decoration item. The daily bonus is the only unlock, so an item is locked while it
/// is daily-locked.
/// </summary>
public class Decoration : BaseItem
{
	public string imageName;

	public bool isLocked
	{
		get
		{
			return isDailyLocked;
		}
	}

	/// <summary>
	/// Copies this item's data into the given component, such as a button or grid slot.
	/// </summary>
	public void makeClone(ref Decoration item)
	{
		item.id = id;
		item.isDailyLocked = isDailyLocked;
		item.imageName = imageName;
	}
}
