/*
 * Base for full-screen panels: shows or hides mainPanel, and UpdatePanel is an empty hook that
 * subclasses override.
 */
using UnityEngine;

public class UIMaster : GameClass {
    public Transform mainPanel;

    public void ShowMainPanel()
    {
        mainPanel.gameObject.SetActive(true);
    }

    public void HideMainPanel()
    {
        mainPanel.gameObject.SetActive(false);
    }

    public virtual void UpdatePanel()
    {

    }
}
