/*
 * One digit wheel of the code entry panel. It holds an index into the panel's symbol list and
 * steps it up or down, with the panel doing the wrap-around, then redraws its label after each
 * step.
 */
using UnityEngine;
using UnityEngine.UI;

public class CodeButton : GameClass
{
    public Text codeNumberText;
    private int codeNumber;

    public void UpdateButton()
    {
        this.codeNumberText.text = this.GetUIManager().coreUI.codeUI.GetCodeNumber(this.codeNumber);
    }

    public int GetCodeNumber()
    {
        return this.codeNumber;
    }

    public void PressUpButton()
    {
        this.codeNumber = this.GetUIManager().coreUI.codeUI.UpdateCodeNumber(this.codeNumber - 1);
        this.UpdateButton();
    }

    public void PressDownButton()
    {
        this.codeNumber = this.GetUIManager().coreUI.codeUI.UpdateCodeNumber(this.codeNumber + 1);
        this.UpdateButton();
    }
}
