/*
 * Shows the two items of the day on sprite renderers and hides each slot once it has been bought.
 * Start and every frame's Update call ResetSprites, so the display follows the item manager
 * continuously. A slot whose item is null is left as it was.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : GameClass
{

    public SpriteRenderer item1, item2;

    // Use this for initialization
    public void Start ()
    {
        ResetSprites();
    }

    public void ResetSprites()
    {
        // false selects the first daily item and true the second, matching the bought checks
        // below.
        Item item = GetItemManager().GetItemOfTheDay(false);

        Item secondItem = GetItemManager().GetItemOfTheDay(true);

        if (item != null)
        {
            if (GetItemManager().ItemOfTheDayBought(false))
            {
                item1.gameObject.SetActive(false);
            }
            else
            {
                item1.sprite = item.itemIcon;
                item1.gameObject.SetActive(true);
            }
        }

        if (secondItem != null)
        {
            if (GetItemManager().ItemOfTheDayBought(true))
            {
                item2.gameObject.SetActive(false);
            }
            else
            {
                item2.sprite = secondItem.itemIcon;
                item2.gameObject.SetActive(true);
            }
        }
    }
	
	// Update is called once per frame
	private void Update () {
        ResetSprites();
    }
}
