/*
 * Travel tab that shows the next location's name and step distance, or "None" and "N/A" when there
 * is none. It shows the good or evil map depending on villain mode and refreshes only that map's
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class TravelUI : UITab {

    public Transform evilMap;
    public Transform goodMap;

    public TravelButton[] goodTravelButtons;
    public TravelButton[] evilTravelButtons;

    public Text nextLocation;
    public Text nextLocationDistance;

    public override void UpdatePanel()
    {
        Location nextLocationActive = GetLevelManager().GetNextLocation();

        if (nextLocationActive != null)
        {
            nextLocation.text = "Next: " + nextLocationActive.locationName;
            // "N0" formats with group separators and no decimals, so 12345.6 becomes "12,346"
            // under an English culture. The size tag shrinks the word "steps".
            nextLocationDistance.text = nextLocationActive.GetLocationDistance().ToString("N0") + " <size=25>steps</size>";
        }
        else
        {
            nextLocation.text = "Next: None";
            nextLocationDistance.text = "N/A";
        }

        // Buttons on the hidden map are not refreshed here.
        if (InVillainMode())
        {
            goodMap.gameObject.SetActive(false);
            evilMap.gameObject.SetActive(true);

            for (int i = 0; i < evilTravelButtons.Length; ++i)
            {
                evilTravelButtons[i].UpdateTravelButton();
            }
        }
        else
        {
            goodMap.gameObject.SetActive(true);
            evilMap.gameObject.SetActive(false);

            for (int i = 0; i < goodTravelButtons.Length; ++i)
            {
                goodTravelButtons[i].UpdateTravelButton();
            }
        }
    }

}
