/*
 * Offers score-reporting entry points for distance, evil wins and good wins, and all three bodies
 * are empty, so calls have no effect.
 */
using UnityEngine;

public class GameCenter : GameClass 
{

	#region CLIENT

	public void ReportDistanceScore(long score)
	{
	}
	
	public void ReportEvilWinsScore(long score)
	{
	}
	
	public void ReportGoodWinsScore(long score)
	{
	}

	#endregion
}
