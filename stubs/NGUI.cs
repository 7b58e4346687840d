// Small working replacement for the NGUI interface kit, written from the calls that the game's
// scripts make: widgets with their alpha, the progress bar, dragging and the tweens. Clicks, presses
// and drags come from the host (the scene's wiring), not from an input system.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();
}

public class UIWidget : MonoBehaviour
{
	[SerializeField] float mAlpha = 1f;

	/// <summary>Kept within 0..1.</summary>
	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public int width;
	public int height;

	/// <summary>Sizes the widget to its texture.</summary>
	public void MakePixelPerfect()
	{
		if (mainTexture == null) return;
		width = mainTexture.width;
		height = mainTexture.height;
	}
}

public class UISprite : UIWidget { }

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] float mValue;

	/// <summary>Kept within 0..1.</summary>
	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

/// <summary>Moves its object by the host's drag, while enabled.</summary>
public class UIDragObject : MonoBehaviour
{
	void OnDrag(Vector3 delta)
	{
		if (enabled) transform.localPosition = transform.localPosition + delta;
	}
}

/// <summary>Steps through its frames while enabled; Reset goes back to the first.</summary>
public class UISpriteAnimation : MonoBehaviour
{
	public int frameIndex { get; private set; }

	void Update() { frameIndex++; }

	public void Reset() { frameIndex = 0; }
}

/// <summary>
/// Playing enables it; while enabled it moves toward the end of its direction by deltaTime / duration
/// and applies the value; at the end it disables itself and calls its finished callbacks.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float factor;
	int direction = 1;
	readonly List<EventDelegate.Callback> onFinished = new List<EventDelegate.Callback>();

	public void Play() { Play(true); }
	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	void Play(bool forward)
	{
		direction = forward ? 1 : -1;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		factor = direction > 0 ? 0f : 1f;
		Sample(factor);
	}

	public void AddOnFinished(EventDelegate.Callback callback) { onFinished.Add(callback); }

	void Update()
	{
		factor = duration > 0 ? Mathf.Clamp01(factor + direction * Time.deltaTime / duration) : (direction > 0 ? 1f : 0f);
		Sample(factor);
		if (factor != (direction > 0 ? 1f : 0f)) return;
		enabled = false;
		foreach (EventDelegate.Callback callback in onFinished.ToArray()) callback();
	}

	protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public class TweenScale : UITweener
{
	public Vector3 from = new Vector3(1, 1, 1);
	public Vector3 to = new Vector3(1, 1, 1);

	protected override void Sample(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor)); }
}

/// <summary>Fades the object's UITexture or UISprite.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Sample(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = Mathf.Lerp(from, to, factor);
	}
}
