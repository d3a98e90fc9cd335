/*
 * Refreshes the options tab: the double-gold offer button, the platform-specific holder, and the
 * sound, music and boss icons, each taken from the current state of the game and sound managers.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsUI : UITab
{
    public Text goldenDevilPrice, goldenDevilDesc;

    public Button goldenDevilButton;

    public Sprite soundOn, soundOff, musicOn, musicOff;
    public Image sound, music, boss;

    public Transform iOSHolder, androidHolder;

    public Sprite goodBoss, evilBoss;

    public override void UpdatePanel()
    {
        bool ready = true;
        // Once double gold is owned, the offer is locked and marked as owned.
        if(GetGameManager().IsGoldDoubled())
        {
            goldenDevilButton.interactable = false;
            goldenDevilDesc.text = "x2 gold and all Devil/Genie Rewards without watching ads.";
            goldenDevilPrice.text = "Owned";
        }
        else
        {
            // The button is disabled while a purchase or a restore is in progress and enabled
            // otherwise. With | both flags are evaluated, but the result matches ||.
            if (GetGameManager().inApp.purchasing == ready | GetGameManager().inApp.restoring == ready)
            {
                goldenDevilButton.interactable = false;
            }
            else
            {
                goldenDevilButton.interactable = true;
            }

            goldenDevilDesc.text = "Get x2 gold and get Devil/Genie Rewards without watching an ad.";
            goldenDevilPrice.text = GetGameManager().inApp.GetPackagePrice(MTXBundles.doubleGoldID);
        }

        // Only one of the two holders is ever active, chosen by the platform mode.
        if(IsInAndroidMode())
        {
            iOSHolder.gameObject.SetActive(false);
            androidHolder.gameObject.SetActive(true);
        }
        else
        {
            iOSHolder.gameObject.SetActive(true);
            androidHolder.gameObject.SetActive(false);
        }

        if (GetSoundManager().IsMusicOn())
        {
            music.sprite = musicOn;
        }
        else
        {
            music.sprite = musicOff;
        }

        if (GetSoundManager().IsSoundOn())
        {
            sound.sprite = soundOn;
        }
        else
        {
            sound.sprite = soundOff;
        }

        if (GetGameManager().IsInVillainMode())
        {
            boss.sprite = evilBoss;
        }
        else
        {
            boss.sprite = goodBoss;
        }
    }
}
