/*
 * Runs the code entry panel. Each button holds an index into codeNumbers, and CheckCode joins the
 * chosen symbols in button order and compares the result with every configured code. A match pays
 * out once, and a saved flag per code blocks later claims. A notice is shown whether the code is
 * new, already claimed or unknown.
 */
using UnityEngine;


public class CodeUI : UITab
{
    public CodeButton[] codeButtons;
    public string[] codeNumbers;
    public Code[] codes;

    public override void UpdatePanel()
    {
        for (int i = 0; i < this.codeButtons.Length; i++)
        {
            this.codeButtons[i].UpdateButton();
        }
    }

    public int UpdateCodeNumber(int number)
    {
        // Wraps both ways: with 10 symbols, 10 becomes 0 and -1 becomes 9.
        if (number >= this.codeNumbers.Length)
        {
            number = 0;
        }
        else if (number < 0)
        {
            number = this.codeNumbers.Length - 1;
        }
        return number;
    }

    public string GetCodeNumber(int number)
    {
        return this.codeNumbers[number];
    }

    public void CheckCode()
    {
        string enteredCode = string.Empty;
        for (int i = 0; i < this.codeButtons.Length; i++)
        {
            enteredCode = string.Concat(enteredCode, this.codeNumbers[this.codeButtons[i].GetCodeNumber()]);
        }
        bool codeFound = false;
        // The loop does not stop at a match, so every code with the same text is handled. Once the
        // first is claimed, its shared saved flag makes any later one report as a duplicate.
        for (int j = 0; j < this.codes.Length; j++)
        {
            if (enteredCode == this.codes[j].cheatCode)
            {
                codeFound = true;
                if (this.GetSaveManager().GetSaveData(string.Concat("Code", this.codes[j].cheatCode)) != 0)
                {
                    this.GetUIManager().ShowNotification(NotificationUI.duplicateCode, 0d, false);
                }
                else
                {
                    this.GetUIManager().ShowCorrectCode(NotificationUI.claimCode, this.codes[j]);
                    this.GetSaveManager().SaveData(string.Concat("Code", this.codes[j].cheatCode), 1);
                    if (this.codes[j].costsType == CostsType.Gems)
                    {
                        this.GetGameManager().AddGems((int)this.codes[j].rewardAmount);
                    }
                    else if (this.codes[j].costsType == CostsType.Gold)
                    {
                        // Gold rewards scale with the current base gold per enemy, so an amount of
                        // 10 pays ten enemies' worth.
                        this.GetGameManager().AddGold(this.codes[j].rewardAmount * this.GetGameManager().CalculateBaseGoldPerEnemy());
                    }
                    else if (this.codes[j].costsType == CostsType.BossPoints)
                    {
                        this.GetGameManager().AddEarnedBossPoints((int)this.codes[j].rewardAmount);
                    }
                }
            }
        }
        if (!codeFound)
        {
            this.GetUIManager().ShowNotification(NotificationUI.noCodes, 0d, false);
        }
    }
}
