namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The host picks another scene, music, mode or level for the room; answered by
    /// ChangeMusicInfoSuc or ChangeMusicInfoFail.
    /// </summary>
    public class GameMsg_C2S_ChangeMusicInfo : GameMsgBase
    {
        public byte m_nScene;
        public short m_nMusic;
        public byte m_nMode;
        public byte m_nLevel;
        public byte m_nRoomType;

        public GameMsg_C2S_ChangeMusicInfo() : base(GameMsgType.MSG_C2S_ChangeMusicInfo)
        {
        }

        /// <summary>
        /// Wire order: scene, music (short), mode, level, room type.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nScene);
            DataOut.PutShort(m_nMusic);
            DataOut.PutByte(m_nMode);
            DataOut.PutByte(m_nLevel);
            DataOut.PutByte(m_nRoomType);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nScene = DataIn.GetByte();
            m_nMusic = DataIn.GetShort();
            m_nMode = DataIn.GetByte();
            m_nLevel = DataIn.GetByte();
            m_nRoomType = DataIn.GetByte();
            return true;
        }
    }
}
