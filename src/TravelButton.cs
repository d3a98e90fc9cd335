/*
 * One map button bound to a fixed locationID. UpdateTravelButton looks the location up and caches
 * it in activeLocation. It then sets the name, lock and here icons, interactability and sprite,
 * and makes the button pulse until the location has been pressed. Travel acts only on that cached
 * location, so UpdateTravelButton must have found it first, otherwise pressing does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TravelButton : GameClass {
    public LocationID locationID;
    public Text locationName;
    public Transform lockIcon;
    public Transform hereIcon;
    public Image icon;
    public Button locationButton;
    
    public Expandable expandable;

    /// <summary>
    /// Stays null until UpdateTravelButton finds a location for locationID.
    /// </summary>
    private Location activeLocation = null;

    public void Travel()
    {
        if (activeLocation != null)
        {
            // The location is marked pressed before travelling. The refresh afterwards reflects
            // the new pressed state and the level manager's current location.
            activeLocation.PressLocation();
            GetLevelManager().Travel(activeLocation);
            UpdateTravelButton();
        }
    }

    public void UpdateTravelButton()
    {
        // If no location matches, the whole method does nothing and the button keeps its previous
        // look.
        activeLocation = GetLevelManager().FindLocationById(locationID);

        if (activeLocation != null)
        {
            bool isActiveLocation = false;

            // The current location is identified by ID, not by object reference.
            if (activeLocation.locationID == GetLevelManager().activeLocation.locationID)
            {
                isActiveLocation = true;
            }
            locationName.text = activeLocation.locationName;

            // Three outcomes: locked gives an inactive button with the lock icon, unlocked and
            // current gives an inactive button with the here icon, and unlocked elsewhere gives an
            // active button with no icon.
            if (activeLocation.IsLocationUnlocked())
            {
                // The constant pulse runs until the location has been pressed once.
                if (activeLocation.IsLocationPressed())
                {
                    expandable.StopConstantExpand();
                }
                else
                {
                    expandable.StartConstantExpand();
                }

                if (isActiveLocation)
                {
                    SetButtonInactive();
                    lockIcon.gameObject.SetActive(false);
                    hereIcon.gameObject.SetActive(true);
                }
                else
                {
                    SetButtonActive();
                    lockIcon.gameObject.SetActive(false);
                    hereIcon.gameObject.SetActive(false);
                }
            }
            else
            {
                SetButtonInactive();
                lockIcon.gameObject.SetActive(true);
                hereIcon.gameObject.SetActive(false);
            }
        }
    }

    private void SetButtonActive()
    {
        locationButton.interactable = true;
        icon.sprite = GetUIManager().activeLocationButton;
    }

    private void SetButtonInactive()
    {
        locationButton.interactable = false;
        icon.sprite = GetUIManager().inactiveLocationButton;
    }
}
