/*
 * Runs the bake step through the player loop, with sent messages standing in for input and
 * physics. The first test checks that the held bake tool does nothing on the oven until the tray
 * has been dragged in. After that, staying on the oven fades the raw cookies out, fades the baked
 * ones in, fills the progress bar and leads to the decoration step. The second test checks that a
 * tool shows its in-use texture while pressed and, once released, moves back over the following
 * frames.
 */
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

public class BakeTests
{
	/// <summary>
	/// Opens the bake step through StepTests with the bake state, and casts the result to this
	/// step's script.
	/// </summary>
	static BakeCookiesSceneScript Open()
	{
		return StepTests.Open<BakeCookiesSceneScript>(State.BakeCookiesScene);
	}

	[Fact]
	public void TrayIntoTheOvenThenTheHeldBakeToolBakesTheCookies()
	{
		BakeCookiesSceneScript step = Open();
		GameObject bake = step.bakeTool.gameObject;
		GameObject oven = step.bakeTool.intersectionItem;
		UISprite raw = step.bakeTool.FadeOutItemsList[0].GetComponent<UISprite>();
		UISprite baked = step.bakeTool.FadeInItemsList[0].GetComponent<UISprite>();

		// The bake tool is picked up before the tray is in place. The two assertions below require
		// that touching the oven then leaves the raw cookies fully visible and the bar hidden.
		step.toolPressed();
		Scene.Drag(bake, oven);
		Scene.Touch("OnTriggerStay", bake, oven);
		Assert.Equal(1f, raw.alpha);
		Assert.False(step.prorgressBar.gameObject.activeSelf);

		// Only once the tray reaches the oven does the step switch into bake mode and show its
		// progress bar.
		Scene.Drag(step.trayTool.gameObject, oven);
		Assert.Equal(BakeCookiesSceneScript.MODE_BAKE, BakeCookiesSceneScript.currentMode);
		Assert.True(step.prorgressBar.gameObject.activeSelf);

		// The tool is held on the oven one trigger step per call, until the scene reports it is
		// done. By then the sprites must have swapped fully and the bar must be full.
		Scene.Stay(bake, oven, () => BakeCookiesSceneScript.isSceneDone);
		Assert.Equal(0f, raw.alpha);
		Assert.Equal(1f, baked.alpha);
		Assert.Equal(1f, step.prorgressBar.value);

		StepTests.Next<DecorationSceneScript>(step);
	}

	[Fact]
	public void ToolShowsItsInUseTextureWhileHeldAndEasesBack()
	{
		GameObject tray = Open().trayTool.gameObject;
		Scene.Run(2f);

		tray.SendMessage("OnPress", true);
		Assert.Equal("TrayInUse", tray.GetComponent<UITexture>().mainTexture.name);
		tray.SendMessage("OnDrag", new Vector3(100, 50, 7));
		tray.SendMessage("OnPress", false);
		PlayerLoop.RunFrame(0.02f);

		Assert.Equal("Tray", tray.GetComponent<UITexture>().mainTexture.name);
		// The expected 92,46 is the dragged 100,50 moved 8% of the way back toward 0,0 in a single
		// 0.02 s frame, while z keeps the dragged 7.
		Assert.Equal(92f, tray.transform.localPosition.x, 3);
		Assert.Equal(46f, tray.transform.localPosition.y, 3);
		Assert.Equal(7f, tray.transform.localPosition.z);
	}
}
