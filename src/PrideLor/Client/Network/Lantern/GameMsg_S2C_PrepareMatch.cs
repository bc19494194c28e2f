namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The lobby's quick match found a room: the room, the music to play, the check key and the
    /// stage (beat chart) of the match.
    /// </summary>
    public class GameMsg_S2C_PrepareMatch : GameMsgBase
    {
        public RoomWholeInfo m_RoomInfo = new RoomWholeInfo();
        public byte m_nPlayScene;
        public short m_nPlayMusic;
        public byte m_nPlayMode;
        public byte m_nPlayLevel;
        public string m_strCheckKey = string.Empty;
        public byte[] m_szStage;

        public GameMsg_S2C_PrepareMatch() : base(GameMsgType.MSG_S2C_PrepareMatch)
        {
        }

        /// <summary>
        /// Wire order: the room, scene, music (short), mode, level, check key, stage bytes.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoomInfo = new RoomWholeInfo();
            m_RoomInfo.doDecode(DataIn);
            m_nPlayScene = DataIn.GetByte();
            m_nPlayMusic = DataIn.GetShort();
            m_nPlayMode = DataIn.GetByte();
            m_nPlayLevel = DataIn.GetByte();
            m_strCheckKey = DataIn.GetPerfixString();
            m_szStage = DataIn.GetFixLenBytes();
            return true;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            m_RoomInfo.doEncode(DataOut);
            DataOut.PutByte(m_nPlayScene);
            DataOut.PutShort(m_nPlayMusic);
            DataOut.PutByte(m_nPlayMode);
            DataOut.PutByte(m_nPlayLevel);
            DataOut.PutString(m_strCheckKey);
            DataOut.PutFixLenBytes(m_szStage ?? new byte[0]);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PrepareMatch();
        }
    }
}
