/*
 * Exercises the daily bonus wheel against the saved DBGLOpened date. The date is back-dated by
 * whole days, then the wheel is opened from the main menu. Each spin should unlock the next locked
 * flavour only when at least a full day has passed. Lock state is read from the game manager's
 * flavour list. One test relaunches with the prefs kept, to show that the unlocks survive and
 * reach the flavour menu.
 */
using System;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

public class DailyBonusTests
{
	static DailyBonusWheel OpenWheel(bool keepPrefs, int daysBack)
	{
		Scene.Launch(keepPrefs);
		// With daysBack 0 nothing is written. The first test treats that case as a spin that finds
		// no bonus.
		if (daysBack > 0) PlayerPrefs.SetString("DBGLOpened", DateTime.Now.AddDays(-daysBack).ToString());
		Scene.Run(0.1f);
		Scene.Find<MainMenuScene>().DailyBonusButtonClicked();
		Scene.Run(0.1f);
		return GameManager.Instance.dailyBonusWheel.GetComponent<DailyBonusWheel>();
	}

	static bool Locked(int flavour)
	{
		return ((Decoration)GameManager.Instance.FlavoursList[flavour]).isLocked;
	}

	static void SpinFindsNothing(DailyBonusWheel wheel)
	{
		GameObject message = DailyBonus.Instance.playDailyMessageObject;
		// The rotation is switched off first, so the assertion after the spin proves that an empty
		// spin does not start it. The message is expected at y 200 after 1.2 s and back at 0 after
		// 1.5 s more.
		wheel.tweenRotate.enabled = false;
		GameManager.Instance.SpinButtonClicked();
		Assert.False(wheel.tweenRotate.enabled);
		Scene.Run(1.2f);
		Assert.Equal(200f, message.transform.localPosition.y, 2);
		Scene.Run(1.5f);
		Assert.Equal(0f, message.transform.localPosition.y, 2);
	}

	[Fact]
	public void FirstLaunchSpinUnlocksNothing()
	{
		SpinFindsNothing(OpenWheel(false, 0));
		Assert.True(Locked(1) && Locked(2) && Locked(4));
	}

	[Fact]
	public void EachDayUnlocksTheNextEntryAndUnlocksLast()
	{
		// Two days back, the first spin unlocks index 1 (Almond) with the wheel aimed at z 0. An
		// immediate second spin finds nothing and leaves index 2 locked.
		DailyBonusWheel wheel = OpenWheel(false, 2);
		GameManager.Instance.SpinButtonClicked();
		Assert.False(Locked(1));
		Assert.True(Locked(2));
		Assert.Equal("You have unlocked Almond", wheel.congratulationText.GetComponent<UILabel>().text);
		Assert.True(wheel.isUnlockState);
		Scene.Run(1.1f);
		Assert.True(wheel.congratulationText.activeSelf);
		Assert.Equal(0f, wheel.tweenRotate.to.z);

		SpinFindsNothing(wheel);
		Assert.True(Locked(2));

		// Back-dating again lets the next spin unlock index 2, with the wheel now aimed at z 60.
		PlayerPrefs.SetString("DBGLOpened", DateTime.Now.AddDays(-2).ToString());
		GameManager.Instance.SpinButtonClicked();
		Assert.False(Locked(2));
		Assert.Equal(60f, wheel.tweenRotate.to.z);

		// Relaunching with the prefs kept must keep both unlocks and leave index 4 locked. The
		// flavour menu's lock overlays and the Almond selection must follow the saved state.
		OpenWheel(true, 0);
		Assert.False(Locked(1) || Locked(2));
		Assert.True(Locked(4));
		MenuManager.Instance.PushMenu(State.FlavourScene);
		Scene.Run(0.1f);
		FlavourSceneScript flavour = Scene.Find<FlavourSceneScript>();
		Assert.False(flavour.lockObjects[0].activeSelf);
		Assert.True(flavour.lockObjects[2].activeSelf);
		flavour.AlmondButtonClicked();
		Assert.Same(GameManager.Instance.FlavoursList[1], GameManager.Instance.selectedFlavour);
	}

	[Fact]
	public void BonusWaitsForWholeDays()
	{
		OpenWheel(false, 0);
		// 23 hours back is less than a day, and 3 days ahead lies in the future. Both must give
		// null and unlock nothing.
		PlayerPrefs.SetString("DBGLOpened", DateTime.Now.AddHours(-23).ToString());
		Assert.Null(DailyBonus.Instance.checkDailyBonus());
		PlayerPrefs.SetString("DBGLOpened", DateTime.Now.AddDays(3).ToString());
		Assert.Null(DailyBonus.Instance.checkDailyBonus());
		Assert.True(Locked(1));
	}
}
