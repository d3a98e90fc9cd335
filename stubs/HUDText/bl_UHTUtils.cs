// Stand-in for the bl_HUDText utilities: finds the scene's floating-text root, making one when there is none.
using UnityEngine;

public static class bl_UHTUtils
{
	public static bl_HUDText GetHUDText
	{
		get
		{
			if (bl_HUDText.current == null)
			{
				bl_HUDText.current = new GameObject("HUDText").AddComponent<bl_HUDText>();
			}
			return bl_HUDText.current;
		}
	}
}
