namespace PrideLor.Client.Common
{
    /// <summary>
    /// The steps of the lantern shop guide.
    /// </summary>
    public enum LanternMallGuideStep : byte
    {
        None = 0,
        TabMedal,
        MallMedal,
        FirstItem,
        Exchage,
        ExchageBack,
        SecondItem
    }
}
