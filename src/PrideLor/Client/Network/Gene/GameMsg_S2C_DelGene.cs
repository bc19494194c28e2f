namespace PrideLor.Client.Network.Gene
{
    /// <summary>
    /// A gene was removed from a player: the role ID, then the gene ID.
    /// </summary>
    public class GameMsg_S2C_DelGene : GameMsgBase
    {
        public uint m_nRoleID;
        public ushort m_nGeneID;

        public GameMsg_S2C_DelGene()
            : base(GameMsgType.MSG_S2C_DelGeneNew)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nGeneID = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DelGene();
        }
    }
}
