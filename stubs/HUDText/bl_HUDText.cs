// Stand-in for the bl_HUDText floating-text plug-in: NewText keeps the text for a moment, nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class bl_HUDText : MonoBehaviour
{
	public enum TextAnimationType
	{
		PingPong
	}

	/// <summary>How long, in game time, a new text stays current.</summary>
	const float TextLifetime = 1f;

	internal static bl_HUDText current;

	readonly List<HUDTextInfo> texts = new List<HUDTextInfo>();
	readonly List<float> expiries = new List<float>();
	float clock;

	/// <summary>Host/test-facing: the texts currently floating.</summary>
	public IReadOnlyList<HUDTextInfo> Texts
	{
		get { return texts; }
	}

	public void NewText(HUDTextInfo info)
	{
		texts.Add(info);
		expiries.Add(clock + TextLifetime);
	}

	void Awake()
	{
		if (current == null) current = this;
	}

	void Update()
	{
		clock += Time.deltaTime;
		for (int i = texts.Count - 1; i >= 0; i--)
		{
			if (expiries[i] <= clock)
			{
				texts.RemoveAt(i);
				expiries.RemoveAt(i);
			}
		}
	}
}
