using PrideLor.Client.Common;

/// <summary>
/// The combo rules of the taigu drums (the drum rounds of the heart-beat mode).
/// </summary>
public static class CTaiguMatch
{
    /// <summary>
    /// The bonus level a combo count is at: 5, 10, 30, 50 and 80 open Lv1 to Lv5.
    /// </summary>
    public static ContinuousBeatBonus CalcuTaiguComboBonus(int comboCount)
    {
        if (comboCount >= 80)
        {
            return ContinuousBeatBonus.Lv5;
        }
        if (comboCount >= 50)
        {
            return ContinuousBeatBonus.Lv4;
        }
        if (comboCount >= 30)
        {
            return ContinuousBeatBonus.Lv3;
        }
        if (comboCount >= 10)
        {
            return ContinuousBeatBonus.Lv2;
        }
        if (comboCount >= 5)
        {
            return ContinuousBeatBonus.Lv1;
        }
        return ContinuousBeatBonus.None;
    }

    /// <summary>
    /// The level reached exactly at this combo count, or None between the steps.
    /// </summary>
    public static ContinuousBeatBonus CalcuTaiguComboStep(int comboCount)
    {
        if (comboCount == 80 || comboCount == 50 || comboCount == 30 || comboCount == 10 || comboCount == 5)
        {
            return CalcuTaiguComboBonus(comboCount);
        }
        return ContinuousBeatBonus.None;
    }
}
