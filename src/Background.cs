/*
 * Shows or hides an optional frozen version of a background object; when frozenBackground is
 * unassigned, both calls do nothing.
 */
using UnityEngine;

public class Background : GameClass {
	public Background frozenBackground;
	public bool connector;



	public void HideFrozenBackground()
	{

		if (frozenBackground != null) {


			frozenBackground.gameObject.SetActive (false);

		}

	}

	public void ShowFrozenBackground()
	{
		
		if (frozenBackground != null) {
			
			
			frozenBackground.gameObject.SetActive (true);
			
		}
		
	}
}
