// Stand-in for the bl_HUDText text request: the text, its target and the look the caller sets.
using UnityEngine;

public class HUDTextInfo
{
	public Transform Target;
	public string Text;
	public Color Color;
	public int Size;
	public float Speed;
	public float VerticalAceleration;
	public float VerticalPositionOffset;
	public float VerticalFactorScale;
	public bl_Guidance Side;
	public float ExtraDelayTime;
	public bl_HUDText.TextAnimationType AnimationType;
	public float FadeSpeed;
	public float ExtraFloatSpeed;

	public HUDTextInfo(Transform target, string text)
	{
		Target = target;
		Text = text;
	}
}
