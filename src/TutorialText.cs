/*
 * Hides the tutorial text, reveals it after 5 seconds, and removes the whole object once the
 * "Tutorial" save value reaches 5. That value is checked at Start and every frame.
 */
using UnityEngine;

public class TutorialText : GameClass
{
    public GameObject tutorialText;

    private float timeToShow = 0f;

    void Start()
    {
        if (GetSaveManager().GetSaveData("Tutorial") >= 5)
        {
            Destroy(gameObject);
        }
        else
        {
            tutorialText.SetActive(false);
        }
    }

    void Update()
    {
        timeToShow += Time.deltaTime;

        // Activation is re-applied every frame after the 5-second mark.
        if (timeToShow >= 5f)
        {
            tutorialText.SetActive(true);
        }
        if (GetSaveManager().GetSaveData("Tutorial") >= 5)
        {
            Destroy(gameObject);
        }
    }
}
