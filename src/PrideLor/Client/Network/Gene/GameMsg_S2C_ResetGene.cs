namespace PrideLor.Client.Network.Gene
{
    /// <summary>
    /// A gene's second parameter changed: the role ID, the gene ID, then the new value.
    /// </summary>
    public class GameMsg_S2C_ResetGene : GameMsgBase
    {
        public uint m_nRoleID;
        public ushort m_nGeneID;
        public int m_nParam2;

        public GameMsg_S2C_ResetGene()
            : base(GameMsgType.MSG_S2C_ResetGeneNew)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nGeneID = DataIn.GetUShort();
            m_nParam2 = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ResetGene();
        }
    }
}
