using UnityEngine;

/// <summary>
/// Holds the game's state and its catalogue of flavours and decorations, and hands the daily-locked
/// items to the daily bonus.
/// </summary>
public class GameManager : Singleton<GameManager>
{
	public enum GameState
	{
		MainMenu,
		DryIngredientsScene,
		EggsButterScene,
		FlavourScene,
		MixtureScene,
		BakeCookiesScene,
		DecorationScene,
		StorePopUp,
		ExitPopUp
	}

	public bool isPaused;
	public bool isStoreOpen;
	public int dailyBonusIndex;
	public GameObject dailyBonusWheel;

	public BaseItem selectedFlavour;

	/// <summary>
	/// In the order FlavourSceneScript's buttons use: 0 chocolate chip, 1 almond, 2 cherry, 3 peanut,
	/// 4 walnut, 5 white chocolate chip.
	/// </summary>
	public BaseItem[] FlavoursList;
	public Decoration[] FruitsList;
	public Decoration[] IcingList;
	public Decoration[] SprinklesList;
	public Decoration[] NutList;

	void Start()
	{
		// The names are the flavours' texture names under Resources.
		FlavoursList = new BaseItem[] {
			makeItem("ChocolateChip", "ChocolateChip", "ChocolateChip", false),
			makeItem("Almond", "Almond", "Almond", true),
			makeItem("Cherry", "Cherry", "Cherry", true),
			makeItem("Peanut", "Peanut", "Peanut", false),
			makeItem("Walnut", "Walnut", "Walnut", true),
			makeItem("WhiteChocolateChip", "WhiteChocolateChip", "WhiteChocolateChip", false)
		};
		FruitsList = makeDecorations("Fruit");
		IcingList = makeDecorations("Icing");
		SprinklesList = makeDecorations("Sprinkle");
		NutList = makeDecorations("Nut");
		addDailyBonusItems();
	}

	Decoration makeItem(string itemName, string id, string imageName, bool isDailyLocked)
	{
		GameObject itemObject = new GameObject(itemName);
		itemObject.transform.parent = transform;
		Decoration item = itemObject.AddComponent<Decoration>();
		item.id = id;
		item.imageName = imageName;
		item.isDailyLocked = isDailyLocked;
		return item;
	}

	/// <summary>
	/// Four items whose images are numbered from 1, as the decoration grid's are; the later two are
	/// daily-locked.
	/// </summary>
	Decoration[] makeDecorations(string category)
	{
		Decoration[] items = new Decoration[4];
		for (int i = 0; i < items.Length; i++)
		{
			items[i] = makeItem(category + " Box", category, "" + (i + 1), i >= 2);
		}
		return items;
	}

	/// <summary>
	/// Each locked flavour is an entry of its own, then each decoration list's locked items are one
	/// entry; DailyBonus re-applies the unlocks of earlier days as they are added.
	/// </summary>
	void addDailyBonusItems()
	{
		for (int i = 0; i < FlavoursList.Length; i++)
		{
			BaseItem item = FlavoursList[i];
			if (item.isDailyLocked)
			{
				DailyBonus.Instance.addBonusItem(ref item);
			}
		}
		addDailyBonusGroup(FruitsList);
		addDailyBonusGroup(IcingList);
		addDailyBonusGroup(SprinklesList);
		addDailyBonusGroup(NutList);
	}

	void addDailyBonusGroup(Decoration[] list)
	{
		BaseItem[] items = System.Array.FindAll<BaseItem>(list, item => item.isDailyLocked);
		DailyBonus.Instance.addBonusItemGroup(ref items);
	}

	/// <summary>
	/// The daily bonus wheel's spin button: an unlock turns the wheel to its entry, otherwise the
	/// player is asked to come back tomorrow.
	/// </summary>
	public void SpinButtonClicked()
	{
		string unlockMessage = DailyBonus.Instance.checkDailyBonus();
		if (unlockMessage != null)
		{
			DailyBonusWheel wheel = dailyBonusWheel.GetComponent<DailyBonusWheel>();
			wheel.unlockMessage = unlockMessage;
			wheel.isUnlockState = true;
			wheel.runWheel();
		}
		else
		{
			DailyBonus.Instance.showPlayDailyMessage();
		}
	}
}
