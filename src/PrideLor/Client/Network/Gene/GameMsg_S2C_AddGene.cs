namespace PrideLor.Client.Network.Gene
{
    /// <summary>
    /// A gene was added to a player: the role ID, then the gene.
    /// </summary>
    public class GameMsg_S2C_AddGene : GameMsgBase
    {
        public uint m_nRoleID;
        public GeneData m_GeneData = new GeneData();

        public GameMsg_S2C_AddGene()
            : base(GameMsgType.MSG_S2C_AddGeneNew)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            return m_GeneData.doDecode(DataIn);
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AddGene();
        }
    }
}
