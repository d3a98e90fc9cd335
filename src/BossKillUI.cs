/*
 * Fills a boss-reward panel from entity, game, item and level manager queries: points earned,
 * which kill-count reward tiers are reached, the location tied to the last boss, and a row of boss
 * portraits marked defeated or not. The flag set by SetFromBossKill decides whether the newly
 * reached tier and the latest boss icon pulse and whether the location panel shows, so it needs
 * setting before UpdatePanel runs. Villain mode swaps heart icons for skulls and the hero boss
 * list for the evil one.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossKillUI : UIMaster {

	public Expandable expandable;

	public UICharacterIcon[] characterIcons;
	public Text[] characterText;
	public Expandable[] characterExpandable;
	public Text bossPointAmount;
	public Transform skullIcon;
	public Transform heartIcon;

	public Transform newLocationPanel;
	public Text newLocationText;
	public Text bossCountText;

	public Image itemRewardIcon;
	public Image gemRewardIcon;
	public Image skullRewardIcon;
	public Image heartRewardIcon;

	public Expandable bossPointReward;
	public Expandable gemReward;
	public Expandable itemReward;

	public Text bossPointText;
	public Text gemText;
	public Text itemText;

	public Text bossPointQuantityText;
	public Text gemQuantityText;
	public Text itemQuantityText;

	/// <summary>
	/// Defaults to false, so a panel updated without SetFromBossKill pulses nothing and hides the
	/// location panel.
	/// </summary>
	private bool fromBossKill = false;

	public void SetFromBossKill(bool newFromBossKill){
		fromBossKill = newFromBossKill;
	}

	/// <summary>
	/// Shows the location tied to the boss just beaten (100 before the next boss), plus its second
	/// location if that is also locked.
	/// </summary>
	public void SetLocationText(){
		Location location = GetLevelManager ().GetLocationByDistance (GetEntityManager().GetNextBossDistance()-100, InVillainMode ());
		Location secondLocation = null;
		string locationNames = string.Empty;
		// The text stays "None" when no location matches or it is already unlocked; a second
		// location is appended only beside a locked first one, joined by a comma with no space.
		if (location != null) {
			secondLocation = location.secondLocation;

			if (!location.IsLocationUnlocked ()) {
				locationNames = location.locationName;
				if(secondLocation != null && !secondLocation.IsLocationUnlocked()){
					locationNames += ","+secondLocation.locationName;
				}
			}else{
				locationNames = "None";
			}
		} else {
			locationNames = "None";
		}
		newLocationText.text = locationNames;
	}

	public override void UpdatePanel(){
		// Unearned boss points are shown with a leading plus sign.
		bossPointAmount.text = "+" + GetGameManager ().GetUnearnedBossPoints ();

		if (InVillainMode ()) {
			skullIcon.gameObject.SetActive (true);
			heartIcon.gameObject.SetActive (false);

			skullRewardIcon.gameObject.SetActive (true);
			heartRewardIcon.gameObject.SetActive (false);
		} else {
			skullIcon.gameObject.SetActive (false);
			heartIcon.gameObject.SetActive (true);

			skullRewardIcon.gameObject.SetActive (false);
			heartRewardIcon.gameObject.SetActive (true);
		}

		// Every tier starts as Claimed; the fromBossKill branch below can turn at most one of them
		// to Unlocked.
		bossPointText.text = "Claimed";
		gemText.text = "Claimed";
		itemText.text = "Claimed";
		if (fromBossKill) {
			// Only the first matching tier pulses; 6 wins over 10 and 13.
			if (GetEntityManager ().CheckBossKill (6)) {
				bossPointReward.StartConstantExpand ();
				gemReward.StopConstantExpand ();
				itemReward.StopConstantExpand ();

				bossPointText.text = "Unlocked";
			} else if (GetEntityManager ().CheckBossKill (10)) {
				bossPointReward.StopConstantExpand ();
				gemReward.StartConstantExpand ();
				itemReward.StopConstantExpand ();

				gemText.text = "Unlocked";
			} else if (GetEntityManager ().CheckBossKill (13)) {
				bossPointReward.StopConstantExpand ();
				gemReward.StopConstantExpand ();
				itemReward.StartConstantExpand ();

				itemText.text = "Unlocked";
			}
			// The new-location panel is visible only when the panel was opened from a boss kill.
			newLocationPanel.gameObject.SetActive (true);
		} else {
			newLocationPanel.gameObject.SetActive (false);
		}
			
		// Bosses killed is next distance / 100 - 1, e.g. 300 gives 2.
		if (GetEntityManager ().GetNextBossDistance () / 100 - 1 == 1) {
			bossCountText.text = "From killing 1 boss";
		} else {
			bossCountText.text = "From killing " + (GetEntityManager ().GetNextBossDistance () / 100 - 1) + " bosses";
		}

		// These checks run after the claimed or unlocked text, so locked tiers overwrite it with
		// their kill requirement.
		if (GetEntityManager ().CheckGreaterBossKill (6)) {
			// A reached first tier lights both heart and skull reward icons white, since only one
			// of them is active.
			bossPointQuantityText.gameObject.SetActive (true);
			heartRewardIcon.color = Color.white;
			skullRewardIcon.color = Color.white;
		} else {
			bossPointQuantityText.gameObject.SetActive (false);
			bossPointText.text = "6 Kills";
			heartRewardIcon.color = Color.black;
			skullRewardIcon.color = Color.black;
		}

		if (GetEntityManager ().CheckGreaterBossKill (10)) {
			gemQuantityText.gameObject.SetActive (true);
			gemRewardIcon.color = Color.white;
		} else {
			// A locked tier hides its quantity and shows its reward icon as a black silhouette.
			gemQuantityText.gameObject.SetActive (false);	
			gemText.text = "10 Kills";
			gemRewardIcon.color = Color.black;
		}

		if (GetEntityManager ().CheckGreaterBossKill (13)) {
			itemQuantityText.gameObject.SetActive (true);
			itemRewardIcon.color = Color.white;
		} else {
			itemQuantityText.gameObject.SetActive (false);
			itemText.text = "13 Kills";
			itemRewardIcon.color = Color.black;
		}

		// The item reward icon is refreshed from the item manager on every update.
		itemRewardIcon.sprite = GetItemManager ().GetBossKillItem ().itemIcon;

		for (int i = 0; i < characterIcons.Length; i++) {
			// The list is chosen by mode on each pass, so heroes see good bosses and villains see
			// evil ones.
			PlayerEntity[] bossList = GetEntityManager ().goodBosses;
			if (InVillainMode ()) {
				bossList = GetEntityManager ().evilBosses;
			}

			// The icon at index distance / 100 - 2 is the boss just killed, and only it pulses
			// after a kill.
			if ((GetEntityManager ().GetNextBossDistance () / 100 - 2) == i) {
				if (fromBossKill) {
					characterExpandable[i].StartConstantExpand ();
				} else {
					characterExpandable[i].StopConstantExpand ();
				}
			} else {
				characterExpandable[i].StopConstantExpand ();
			}

			// Icons below the kill count read Defeated in white, e.g. next boss distance 400 gives
			// 3 kills, so indices 0 to 2 are defeated.
			if (GetEntityManager ().GetNextBossDistance () / 100 - 1 > i) {
				// Assumes bossList has at least as many entries as characterIcons.
				characterIcons[i].SetImageWithColor (bossList [i].GetSkeleton (), Color.white);
				characterText [i].text = "Defeated";
			} else {
				// Bosses not yet beaten show a black silhouette with a Fight label.
				characterIcons[i].SetImageWithColor (bossList [i].GetSkeleton (), Color.black);
				characterText [i].text = "Fight";
			}
		}
	}
}
