using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel that AdvertManager opens every so often. It offers a video for 10 gems or some gold, shows
/// the reward once watched, or in rate mode asks for a rating instead. Accept and cancel go to
/// AdvertManager.PressAcceptButton and PressCancleButton; the watched state's button to
/// ReturnFromVideo.
/// </summary>
public class VideoUI : UIMaster
{
	public Expandable expandable;

	public Text titleText;
	public Text rewardText;
	public Text acceptText;

	public Transform offerHolder;
	public Transform watchedHolder;

	bool watched;

	/// <summary>
	/// Only records the state; the panel redraws when it is shown or refreshed next.
	/// </summary>
	public void SetWatched(bool newWatched)
	{
		watched = newWatched;
	}

	public override void UpdatePanel()
	{
		if (GetAdvertManager().RateMode())
		{
			offerHolder.gameObject.SetActive(true);
			watchedHolder.gameObject.SetActive(false);

			titleText.text = "Enjoying the game?";
			rewardText.text = "Please rate it!";
			acceptText.text = "Rate";
			return;
		}

		offerHolder.gameObject.SetActive(!watched);
		watchedHolder.gameObject.SetActive(watched);

		if (watched)
		{
			titleText.text = "You got";
		}
		else
		{
			titleText.text = "Watch a video for";
		}

		rewardText.text = GetRewardText();
		acceptText.text = "Watch";
	}

	/// <summary>
	/// The reward GiveNormalReward pays: 10 gems, or the video's gold.
	/// </summary>
	string GetRewardText()
	{
		if (GetAdvertManager().IsGemReward())
		{
			return "10 Gems";
		}

		return ConvertNumberToNiceNumber(GetAdvertManager().GetGoldForVideo()) + " Gold";
	}
}
