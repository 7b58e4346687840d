/*
 * Runs a daily unlock sequence whose state lives in PlayerPrefs. The Instance getter finds the
 * scene's component and initializes it, storing a first-open time if none exists and loading the
 * saved index, delay and reward type. Other code then registers entries in order, each a single
 * item or a group, and each single or group add re-unlocks the entries already granted before the
 * saved index. checkDailyBonus unlocks the next still-locked entry once enough whole days have
 * passed, advances the index, stamps the time and saves state, returning the text to show or null.
 * A separate tweened message can be shown and hides itself after 1.5 seconds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DailyBonus : MonoBehaviour
{
	private const string GAME_LAST_OPENED = "DBGLOpened";
	private const string UNLOCK_INDEX = "DBUIndex";
	private const string UNLOCK_DELAY = "DBUDelay";
	private const string REWARD_TYPE = "DBRType";

	private const int REWARD_TYPE_COINS = 0;
	private const int REWARD_TYPE_ITEMS = 1;

	private static DailyBonus instance = null;
	/// <summary>
	/// Each entry is either one BaseItem or a BaseItem[] group that unlocks together, and
	/// unlockIndex points into this list.
	/// </summary>
	public List<System.Object> bonusItems;

	public static DailyBonus Instance
	{
		get
		{
			if (instance == null)
			{
				Debug.Log("Instance");
				instance = FindObjectOfType(typeof(DailyBonus)) as DailyBonus;
				// Initialization runs only on the first lookup, so saved state is loaded once per
				// instance; it also replaces bonusItems with an empty list.
				instance.initializeDailyLoginBonus();
			}
			return instance;
		}
	}

	/// <summary>
	/// Position in bonusItems of the next entry to consider; entries below it are treated as
	/// already granted.
	/// </summary>
	private int unlockIndex;
	/// <summary>
	/// Whole days that must pass since the stored time before the next unlock.
	/// </summary>
	private int unlockDelay = 1;
	private int rewardType = REWARD_TYPE_ITEMS;

	public GameObject playDailyMessageObject;
	private bool isPlayMessageVisible;

	void Start()
	{
		// Keeps the list when items were already added through Instance.
		if (bonusItems == null)
			bonusItems = new List<System.Object>();
		Debug.Log("Start");
	}

	void Update()
	{
	}

	public void showCurrentMillis()
	{
		string myTime = PlayerPrefs.GetString("hello");
		Debug.Log(string.Empty + DateTime.Now.ToString());
		var dateTimeNowFromString = Convert.ToDateTime(DateTime.Now.ToString());
		Debug.Log(string.Empty + dateTimeNowFromString.ToString());
	}

	public bool isBonusReady()
	{
		bool isReady = false;

		DateTime currentTime = DateTime.Now;
		Debug.Log("Current Time: " + currentTime.ToString());
		// With nothing stored, the default is the current time, which gives a zero-day difference
		// and no bonus.
		DateTime lastOpenTime = Convert.ToDateTime(PlayerPrefs.GetString(GAME_LAST_OPENED, currentTime.ToString()));
		Debug.Log("Last Opened Time: " + lastOpenTime.ToString());
		Debug.Log("Difference" + currentTime.Subtract(lastOpenTime).ToString());

		TimeSpan diff = currentTime.Subtract(lastOpenTime);
		// Days truncates, so 23 hours 59 minutes counts as 0 and 25 hours as 1; with the default
		// delay of 1, a full day is required.
		long days = diff.Days;

		Debug.Log("Days" + days);

		// A stored time in the future gives a negative span, which is treated as zero days.
		if (days < 0)
			days = 0;

		if (days >= unlockDelay)
		{
			isReady = true;
		}

		return isReady;
	}

	private void loadDailyBonusState()
	{
		unlockIndex = PlayerPrefs.GetInt(UNLOCK_INDEX, 0);
		unlockDelay = PlayerPrefs.GetInt(UNLOCK_DELAY, 1);
		rewardType = PlayerPrefs.GetInt(REWARD_TYPE, REWARD_TYPE_ITEMS);
	}

	private void saveDailyBonusState()
	{
		PlayerPrefs.SetInt(UNLOCK_INDEX, unlockIndex);
		PlayerPrefs.SetInt(UNLOCK_DELAY, unlockDelay);
		PlayerPrefs.SetInt(REWARD_TYPE, rewardType);
		PlayerPrefs.Save();
	}

	public void initializeDailyLoginBonus()
	{
		DateTime t1 = DateTime.Now;

		// When no time is stored, the default is now's own text, so the strings normally match and
		// the current time is saved as the first-open time; an existing stored time is left alone.
		if (Convert.ToDateTime(PlayerPrefs.GetString(GAME_LAST_OPENED, t1.ToString())).ToString().CompareTo(t1.ToString()) == 0)
			saveCurrentTime();

		loadDailyBonusState();
		// Clears any registered entries, so items must be added after this runs; getting Instance
		// before adding keeps that order.
		bonusItems = new List<System.Object>();
	}

	public string checkDailyBonus()
	{
		string unlockMessage = null;

		// With the coin reward type, no item is unlocked; only the state is saved and null is
		// returned.
		if (rewardType == REWARD_TYPE_COINS)
		{
			saveDailyBonusState();
			return unlockMessage;
		}

		if (isBonusReady())
		{
			//reached end of daily items.

			if (unlockIndex >= bonusItems.Count)
			{
				unlockMessage = null;
				return unlockMessage;
			}
			else
			{
				BaseItem item = null;
				BaseItem[] items = null;

				if (bonusItems[unlockIndex] is BaseItem)
				{
					item = bonusItems[unlockIndex] as BaseItem;
					Debug.Log(item.GetType());
				}
				else if (bonusItems[unlockIndex] is BaseItem[])
				{
					items = (BaseItem[])bonusItems[unlockIndex];
				}

				// The wheel reads this index to pick its rotation, so it is updated at each step
				// of the search.
				GameManager.Instance.dailyBonusIndex = unlockIndex;

				//If locked then unlock it 
				//else go to next  

				while (true)
				{
					if (items != null)
					{
						bool nextItemAvail = false;
						for (int j = 0; j < items.Length; j++)
						{
							BaseItem i = items[j];

							if (i.isDailyLocked)
							{
								nextItemAvail = true;//got locked item
							}
						}
						if (nextItemAvail)
						{
							break;
						}
					}
					else
					{
						if (item.GetType() != null)
						{
							if (item.isDailyLocked)
							{
								break;
							}
						}
					}

					//search for next item. until the end is reached
					unlockIndex++;
					GameManager.Instance.dailyBonusIndex = unlockIndex;

					if (unlockIndex >= bonusItems.Count)
					{
						unlockMessage = null;
						return unlockMessage;
					}
					else
					{
						item = null;
						items = null;

						if (bonusItems[unlockIndex] is BaseItem)
						{
							item = (BaseItem)bonusItems[unlockIndex];
						}
						else if (bonusItems[unlockIndex] is BaseItem[])
						{
							items = (BaseItem[])bonusItems[unlockIndex];
						}
					}
				}

				if (items != null)
				{
					for (int j = 0; j < items.Length; j++)
					{
						BaseItem i = items[j];
						i.isDailyLocked = false;
					}
				}
				else
				{
					item.isDailyLocked = false;
				}

				// Moving past the unlocked entry makes the next unlock start at the following one.
				unlockIndex++;

				if (items != null)
				{
					// A group's message and analytics event use only its first member.
					unlockMessage = "You have unlocked " + items[0].id + "'s " + items[0].name + "es";
					UniversalAnalytics.LogEvent("Daily Bonus", "Unlocked", items[0].id, 0);
				}
				else
				{
					unlockMessage = "You have unlocked " + item.id;
					UniversalAnalytics.LogEvent("Daily Bonus", "Unlocked", item.id, 0);
				}

				// The time is stamped only when something was unlocked, so the waiting period
				// restarts from the last unlock.
				saveCurrentTime();
			}
		}

		// The index, possibly advanced, is saved even when the bonus was not ready.
		saveDailyBonusState();

		return unlockMessage;
	}

	private void unlockOldItems()
	{
		// Runs only once the list is long enough to hold every granted entry. For example, with a
		// saved index of 3, nothing happens until the third entry is added; then entries 0 to 2
		// are unlocked, and later adds repeat the same unlocks.
		if (unlockIndex > 0 && unlockIndex <= bonusItems.Count)
		{
			for (int i = 0; i < unlockIndex; i++)
			{
				if (bonusItems[i] is BaseItem)
				{
					BaseItem item = (BaseItem)bonusItems[i];
					item.isDailyLocked = false;
				}
				else if (bonusItems[i] is BaseItem[])
				{
					BaseItem[] items = (BaseItem[])bonusItems[i];
					for (int j = 0; j < items.Length; j++)
					{
						items[j].isDailyLocked = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Adds each element as its own entry, one per unlock, and does not reapply earlier unlocks.
	/// </summary>
	public void addBonusItemArray(ref BaseItem[] items)
	{
		for (int i = 0; i < items.Length; i++)
		{
			bonusItems.Add(items[i]);
		}
	}

	public void addBonusItem(ref BaseItem item)
	{
		bonusItems.Add(item);
		unlockOldItems();
	}

	/// <summary>
	/// Adds the whole array as one entry, so all its items unlock together.
	/// </summary>
	public void addBonusItemGroup(ref BaseItem[] items)
	{
		bonusItems.Add(items);
		unlockOldItems();
	}

	private void saveCurrentTime()
	{
		PlayerPrefs.SetString(GAME_LAST_OPENED, DateTime.Now.ToString());
		PlayerPrefs.Save();
	}

	public void showPlayDailyMessage()
	{
		// The visibility flag stops a second show while the message is up; the hide is scheduled
		// 1.5 seconds later and plays the tween in reverse.
		if (playDailyMessageObject != null && !isPlayMessageVisible)
		{
			isPlayMessageVisible = true;
			TweenPosition tweenPosition = playDailyMessageObject.GetComponent<TweenPosition>();
			tweenPosition.PlayForward();

			Invoke("hidePlayDailyMessage", 1.5f);
			transform.audio.Play();
		}
	}

	public void hidePlayDailyMessage()
	{
		if (playDailyMessageObject != null && isPlayMessageVisible)
		{
			isPlayMessageVisible = false;
			TweenPosition tweenPosition = playDailyMessageObject.GetComponent<TweenPosition>();
			tweenPosition.PlayReverse();
		}
	}
}
