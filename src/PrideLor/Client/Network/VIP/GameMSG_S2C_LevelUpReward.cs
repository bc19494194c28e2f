namespace PrideLor.Client.Network.VIP
{
    /// <summary>
    /// The main player reached a new VIP level; its reward comes from the VIP privilege table.
    /// </summary>
    public class GameMSG_S2C_LevelUpReward : GameMsgBase
    {
        public ushort m_nVIPLevel = 0;

        public GameMSG_S2C_LevelUpReward() : base(GameMsgType.MSG_S2C_LevelUpReward)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nVIPLevel = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_LevelUpReward();
        }
    }
}
