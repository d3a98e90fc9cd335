using UnityEngine;
using UnityEngine.UI;

//This panel class is used for UI backgrounds for the coreUI.
public class Panel : GameClass
{
    /// <summary>
    /// Stays null if the object has no Image. ChangePanel would then throw when it assigns the
    /// sprite.
    /// </summary>
    private Image panel;

    // Use this for initialization
    private void Start()
    {
        if (GetComponent<Image>() != null)
        {
            panel = GetComponent<Image>();
        }
        // Subscribes to every game refresh. Nothing shown unsubscribes, so a destroyed panel stays
        // in the event's list.
        GameManager.gameManager.refreshGame += ChangePanel;
    }

    //Change the game depending on if we are the evil overlord or the good guys
    private void ChangePanel()
    {
        if (GetGameManager() != null)
        {
            if (InVillainMode())
            {
                if(GetUIManager() != null)
                {
                    panel.sprite = GetUIManager().GetEvilPanel();
                }
                
            }
            else
            {
                if (GetUIManager() != null)
                {
                    panel.sprite = GetUIManager().GetGoodPanel();
                }
            }
        }
    }

    /// <summary>
    /// The Image is fetched again here because OnEnable runs before Start. The sprite is then
    /// synced to the current side each time the panel is shown.
    /// </summary>
    private void OnEnable()
    {
        if (panel == null && GetComponent<Image>() != null)
        {
            panel = GetComponent<Image>();
        }

        ChangePanel();
    }
}
