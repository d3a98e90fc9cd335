/*
 * Drives one cheat shop button. Initialize binds it to the cheat at a given order, and UpdatePanel
 * previews that cheat on a character icon and shows its lock, on or off state. PressButton buys or
 * toggles the cheat, then refreshes the core panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheatButton : GameClass {

	public Cheat activeCheat;

	public Text cheatName;
	public Text cheatCost;
	public Transform cheatHolder;
	public Text cheatDesc;
	public UICharacterIcon characterIcon;
	public Button upgradeButton;

	/// <summary>
	/// A successful purchase also switches the cheat on. IsUnlocked is read again because Unlock
	/// reports a shortfall only through a notification.
	/// </summary>
	public void PressButton(){
		if (!activeCheat.IsUnlocked ()) {
			activeCheat.Unlock ();
			if (activeCheat.IsUnlocked ()) {
				activeCheat.Toggle ();
			}
		} else {
			activeCheat.Toggle ();
		}
		GetUIManager ().coreUI.UpdatePanel ();
	}

	public void UpdatePanel(){
		// A slot with no cheat hides its whole button.
		if (activeCheat != null) {
			gameObject.SetActive (true);

			if(characterIcon != null){
				if (activeCheat.GetSkeleton () != null) {
					characterIcon.SetImage (activeCheat.GetSkeleton ());
				} else {
					characterIcon.SetImage (GetEntityManager ().GetFirstPlayerSkeleton (InVillainMode ()));
				}

				// The icon previews each cheat's effect: half scale for Tiny, a 2.5× head for Big
				// Head and a flipped icon for Upside Down. Star Wars, Cheeky, Crown and Furries
				// looks are applied only for their own cheat.
				if (activeCheat.cheatID == CheatID.CheatTiny) {
					characterIcon.transform.localScale = new Vector3 (50, 50, 50);
				} else {
					characterIcon.transform.localScale = new Vector3 (100, 100, 100);
				}

				if (activeCheat.cheatID == CheatID.CheatBigHead) {
					characterIcon.head.transform.localScale = new Vector3 (2.5f, 2.5f, 2.5f);
				} else {
					characterIcon.head.transform.localScale = new Vector3 (1, 1, 1);
				}

				if(activeCheat.cheatID == CheatID.CheatStarwars){
					characterIcon.SetToStarWars();
				}

				if(activeCheat.cheatID == CheatID.CheatCheekyMode){
					characterIcon.SetToCheeky(GetEntityManager ().GetPrimaryPlayer().GetSkeleton ());
				}

				if(activeCheat.cheatID == CheatID.CheatUpsideDown){
					characterIcon.transform.eulerAngles = new Vector3(0,0,180);
				}else{
					characterIcon.transform.eulerAngles = new Vector3(0,0,0);
				}

				if(activeCheat.cheatID == CheatID.CheatCrown){
					characterIcon.SetToCrown ();
				}

				if(activeCheat.cheatID == CheatID.CheatFurries){
					characterIcon.SetToAnimal ();
				}
			}

			cheatCost.text = "-"+ConvertNumberToNiceNumber (activeCheat.GetCost ());
			// Unlocked cheats hide cheatHolder and show a tick when on or a cross when off; locked
			// cheats show cheatHolder with the lock sprite.
			if (activeCheat.IsUnlocked ()) {
				cheatHolder.gameObject.SetActive (false);

				if (activeCheat.IsCheatActive ()) {
					upgradeButton.image.sprite = GetUIManager ().tickSprite;
				} else {
					upgradeButton.image.sprite = GetUIManager ().crossSprite;
				}

			} else {
				cheatHolder.gameObject.SetActive (true);
				upgradeButton.image.sprite = GetUIManager ().lockSprite;
			}
		}else{
			gameObject.SetActive (false);
		}
	}

	public void Initialize(int number){
		// If no cheat exists for this order, the texts stay unset and UpdatePanel hides the
		// button.
		activeCheat = GetCheatManager ().GetCheatByOrder(number);
		if (activeCheat != null) {
			cheatName.text = activeCheat.GetName ();
			cheatDesc.text = activeCheat.GetDesc();

			if(characterIcon != null){
				characterIcon.SetImage (activeCheat.GetSkeleton ());
			}
		}
		UpdatePanel ();
	}
}
