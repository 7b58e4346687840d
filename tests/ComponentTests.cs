/*
 * Checks single game scripts in isolation. Each test launches an empty scene, builds one object
 * with the scripts under test, and drives it with messages, key presses or frames. It then reads
 * the result from engine state or from the captured log. The scripts covered are the sound toggle,
 * numbered screenshots, a tween sequence with its completion callback, a scale tween that is
 * stopped and resumed, and per-frame material copies for the render queue.
 */
using UnityEngine;
using Xunit;

public class ComponentTests
{
	/// <summary>
	/// Launch resets the loop and the prefs before anything is built. The object gets no parent, so
	/// it sits at the top of the scene.
	/// </summary>
	static GameObject Make(params System.Type[] components)
	{
		Scene.Launch();
		return Scene.Make(null, "Component", components);
	}

	[Fact]
	public void SoundButtonMutesAndUnmutes()
	{
		GameObject button = Make(typeof(BtnMusic));
		button.SendMessage("OnClick");
		Assert.Equal(0f, AudioListener.volume);
		button.SendMessage("OnClick");
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void EachScreenshotKeyTakesTheNextNumber()
	{
		GameObject camera = Make(typeof(TakeScreenshot));
		// Two frames with S pressed should save Screenshot1 and then Screenshot2.
		for (int i = 0; i < 2; i++)
		{
			PlayerLoop.PressKey(KeyCode.S);
			PlayerLoop.RunFrame(0.02f);
		}
		// A mouse click saves again, but the expected third entry repeats Screenshot2, so the
		// click does not take a new number.
		camera.SendMessage("OnMouseDown");
		string[] saved = PlayerLoop.Log.FindAll(line => line.StartsWith("Application.CaptureScreenshot")).ToArray();
		Assert.Equal(3, saved.Length);
		Assert.EndsWith("/Screenshot1.png x1", saved[0]);
		Assert.EndsWith("/Screenshot2.png x1", saved[1]);
		Assert.EndsWith("/Screenshot2.png x1", saved[2]);
	}

	[Fact]
	public void TweenSequencePlaysInTurnThenSendsItsCallback()
	{
		GameObject sequence = Make(typeof(TweenSequenceManager));
		TweenSequenceManager manager = sequence.GetComponent<TweenSequenceManager>();
		manager.callbackName = "callbackTest";
		TweenPosition first = Scene.Make(sequence, "First", typeof(TweenPosition)).GetComponent<TweenPosition>();
		TweenPosition second = Scene.Make(sequence, "Second", typeof(TweenPosition)).GetComponent<TweenPosition>();
		manager.tweensList = new UITweener[] { first, second };
		// A second manager with no tweens runs alongside the tested one. The final assertion's
		// exact order therefore includes any Sequence Done lines that it writes as well.
		Scene.Make(null, "Silent", typeof(TweenSequenceManager)).GetComponent<TweenSequenceManager>().tweensList = new UITweener[0];

		// At 0.5 s only the first tween is playing. By 1.1 s the second has started, and the named
		// callback's line must not have appeared yet.
		Scene.Run(0.5f);
		Assert.True(first.enabled);
		Assert.False(second.enabled);
		Scene.Run(0.6f);
		Assert.True(second.enabled);
		Assert.DoesNotContain("Sequence Done Test", PlayerLoop.Log);
		Scene.Run(1f);
		Assert.Equal(new[] { "Sequence Done", "Sequence Done Test", "Sequence Done" }, PlayerLoop.Log.FindAll(line => line.StartsWith("Sequence Done")).ToArray());
	}

	[Fact]
	public void ScaleHandleStopsAndStartsItsTween()
	{
		GameObject handle = Make(typeof(scaleHandleScript), typeof(TweenScale));
		handle.GetComponent<TweenScale>().to = new Vector3(2, 2, 2);
		scaleHandleScript script = handle.GetComponent<scaleHandleScript>();

		script.playScaleTween();
		Scene.Run(0.5f);
		// The scale is 1.5 after 0.5 s and still 1.5 after a stopped 0.5 s, then 1.7 after 0.2 s
		// more. Stopping freezes progress instead of resetting it, and the scale rises by 1 per
		// second toward the target of 2.
		Assert.Equal(1.5f, handle.transform.localScale.x, 3);
		script.stopScaleTween();
		Scene.Run(0.5f);
		Assert.Equal(1.5f, handle.transform.localScale.x, 3);
		script.playScaleTween();
		Scene.Run(0.2f);
		Assert.Equal(1.7f, handle.transform.localScale.x, 3);
	}

	[Fact]
	public void RenderQueueGoesOnAFreshCopyEachFrame()
	{
		GameObject mesh = Make(typeof(SetRenderQueue), typeof(Renderer));
		mesh.GetComponent<SetRenderQueue>().renderQueue = 3000;
		Renderer renderer = mesh.GetComponent<Renderer>();
		Material shared = new Material();
		renderer.sharedMaterial = shared;

		// Each frame must put a new copy on the renderer that carries queue 3000. The previous
		// frame's copy becomes destroyed and compares equal to null, while the original shared
		// material survives.
		PlayerLoop.RunFrame(0.02f);
		Material first = renderer.sharedMaterial;
		Assert.NotSame(shared, first);
		Assert.Equal(3000, first.renderQueue);
		PlayerLoop.RunFrame(0.02f);
		Assert.NotSame(first, renderer.sharedMaterial);
		Assert.True(first == null);
		Assert.False(shared == null);

		// Destroying the object must also destroy the copy that was current at that moment.
		Material last = renderer.sharedMaterial;
		Object.Destroy(mesh);
		Assert.True(last == null);
	}
}
