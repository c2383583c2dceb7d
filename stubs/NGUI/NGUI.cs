// Stand-in for NGUI (the UI kit the game's scenes are built with): the widgets and tweens the scripts call.
// A tween plays while it is enabled, moves its value on the game clock and stops at its end, where it calls
// onFinished (what a prefab wires to the tween's end).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int depth;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text;
}

public abstract class UITweener : MonoBehaviour
{
	float fFactor;
	int iDirection = 1;
	public float duration = 1f;
	public System.Action onFinished;

	public void PlayForward() { iDirection = 1; enabled = true; }
	public void PlayReverse() { iDirection = -1; enabled = true; }
	public void ResetToBeginning() { fFactor = iDirection > 0 ? 0f : 1f; Sample(fFactor); }

	void Update()
	{
		fFactor += iDirection * (duration > 0f ? Time.deltaTime / duration : 1f);
		if (fFactor > 1f) fFactor = 1f;
		if (fFactor < 0f) fFactor = 0f;
		Sample(fFactor);
		if (fFactor != (iDirection > 0 ? 1f : 0f)) return;
		enabled = false;
		if (onFinished != null) onFinished();
	}

	protected abstract void Sample(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	public float value = 1f;

	/// <summary>
	/// Only stores value; NGUI's TweenAlpha sets the alpha of its widget.
	/// </summary>
	protected override void Sample(float factor) { value = from + (to - from) * factor; }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor)
	{
		transform.localPosition = new Vector3(from.x + (to.x - from.x) * factor, from.y + (to.y - from.y) * factor, from.z + (to.z - from.z) * factor);
	}
}
