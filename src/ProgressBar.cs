using UnityEngine;

/// <summary>
/// A health bar: the enemy bar above each regular enemy's head and the boss bar on the core UI.
/// The fill is scaled along x to the share of health left.
/// </summary>
public class ProgressBar : GameClass
{
	public Transform fill;

	/// <summary>
	/// Sets the fill to current / max, so 30 of 120 shows a quarter; overkill damage shows an empty
	/// bar, never a negative one.
	/// </summary>
	public void UpdateProgressBar(double current, double max)
	{
		float amount = (float)(current / max);
		if (amount < 0)
		{
			amount = 0;
		}
		fill.localScale = new Vector3(amount, fill.localScale.y, fill.localScale.z);
	}
}
