namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The host chose another scene, music, mode or level.
    /// </summary>
    public class GameMsg_S2C_ChangeMusicInfoSuc : GameMsgBase
    {
        public byte m_nScene;
        public short m_nMusic;
        public byte m_nMode;
        public byte m_nLevel;

        public GameMsg_S2C_ChangeMusicInfoSuc() : base(GameMsgType.MSG_S2C_ChangeMusicInfoSuc)
        {
        }

        /// <summary>
        /// Wire order: scene, music (short), mode, level.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nScene = DataIn.GetByte();
            m_nMusic = DataIn.GetShort();
            m_nMode = DataIn.GetByte();
            m_nLevel = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeMusicInfoSuc();
        }
    }
}
