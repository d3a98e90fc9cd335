/// <summary>
/// Data for one redeemable code: the text to match, the reward kind and the amount.
/// </summary>
public class Code : GameClass
{
    public string cheatCode;
    public CostsType costsType;
    public double rewardAmount;
}
