namespace PrideLor.Client.Network.Player
{
    /// <summary>
    /// Result codes of GameMsg_S2C_ChangeRoleName.m_nRes, each with its own tip.
    /// </summary>
    public enum ChangeRoleNameResault
    {
        Success = 0,
        NameWrong,
        NameRepeat,
        HaveNoChance,
    }
}
