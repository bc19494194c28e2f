namespace PrideLor.Client.Logic.Reward
{
    /// <summary>
    /// What the button of the VIP reward window leads to; sent on as the byte the window reports.
    /// </summary>
    public enum EnumSceneBottonTxt : byte
    {
        None = 0,
        Recharge,
    }
}
