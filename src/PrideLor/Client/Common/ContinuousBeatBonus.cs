namespace PrideLor.Client.Common
{
    /// <summary>
    /// Combo bonus levels of the dance matches; Lv1 to Lv5 grow with the combo count. The other
    /// names are the same levels as the modes' effects call them, None meaning no bonus.
    /// </summary>
    public enum ContinuousBeatBonus : byte
    {
        None = 0,
        Null = None,
        Empty = None,
        ContinuousBeatBonus_Begin = None,
        Lv1 = 1,
        Lv2 = 2,
        Lv3 = 3,
        Lv4 = 4,
        Lv5 = 5,
        SpeedNormal = Lv1,
        PiroEffect = Lv3,
        SpinFlower = Lv5,
    }
}
