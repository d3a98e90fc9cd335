using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tab at the evil pit with the gold and gem mines: each shows its timer and reward, and its claim
/// button works once the timer is at or below zero.
/// </summary>
public class MineClaimUI : UITab
{
	public Text goldMineTime, gemMineTime;
	public Text goldMineReward, gemMineReward;

	public Button goldMineButton, gemMineButton;

	public override void UpdatePanel()
	{
		goldMineReward.text = ConvertNumberToNiceNumber(GetGameManager().GetGoldForMine()) + " Gold";
		gemMineReward.text = "10 Gems";

		UpdateTime();
	}

	/// <summary>
	/// Called every second by ResearchManager's mine loop, whichever tab is showing.
	/// </summary>
	public override void UpdateTime()
	{
		int goldTime = GetResearchManager().GetGoldMineTime();
		int gemTime = GetResearchManager().GetGemMineTime();

		goldMineTime.text = GetMineTimeText(goldTime);
		gemMineTime.text = GetMineTimeText(gemTime);

		goldMineButton.interactable = goldTime <= 0;
		gemMineButton.interactable = gemTime <= 0;
	}

	string GetMineTimeText(int mineTime)
	{
		if (mineTime <= 0)
		{
			return "Ready";
		}

		return GetGameManager().ConvertIntToTime(mineTime, 20, true);
	}

	/// <summary>
	/// Claim button of the gold mine; CollectGoldMine pays only when the mine is ready.
	/// </summary>
	public void PressGoldMineButton()
	{
		GetResearchManager().CollectGoldMine();
		GetUIManager().coreUI.UpdatePanel();
	}

	/// <summary>
	/// Claim button of the gem mine; CollectGemMine pays only when the mine is ready.
	/// </summary>
	public void PressGemMineButton()
	{
		GetResearchManager().CollectGemMine();
		GetUIManager().coreUI.UpdatePanel();
	}
}
