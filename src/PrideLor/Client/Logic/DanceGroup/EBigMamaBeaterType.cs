namespace PrideLor.Client.Logic.DanceGroup
{
    /// <summary>
    /// Who beat the big mama, as the server's BigMamaBeaterType byte.
    /// </summary>
    public enum EBigMamaBeaterType : byte
    {
        XiaoLian = 0,
        XiaoRuan = 1,
        Player = 2
    }
}
