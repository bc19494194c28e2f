/*
 * Decodes the start of a co-op lantern match: first the full lantern room, then the scene, music,
 * mode and level, the check key and the stage bytes.
 */
namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// A co-op lantern room starts its match: the room, what is played, and the stage.
    /// </summary>
    public class GameMsg_S2C_PrepareLanternMatch : GameMsgBase
    {
        public LanternRoomCompleteInfo m_RoomInfo = new LanternRoomCompleteInfo();
        public byte m_nPlayScene = 0;
        public short m_nPlayMusic = 0;
        public byte m_nPlayMode = 0;
        public byte m_nPlayLevel = 0;
        public string m_strCheckKey = string.Empty;
        public byte[] m_szStage;

        public GameMsg_S2C_PrepareLanternMatch() : base(GameMsgType.MSG_S2C_PrepareLanternMatch)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The room comes first and is decoded into the existing object, so its own layout
            // decides where the scene byte begins.
            m_RoomInfo.doDecode(DataIn);
            m_nPlayScene = DataIn.GetByte();
            m_nPlayMusic = DataIn.GetShort();
            m_nPlayMode = DataIn.GetByte();
            m_nPlayLevel = DataIn.GetByte();
            m_strCheckKey = DataIn.GetPerfixString();
            // The stage is kept as the raw byte array that GetFixLenBytes returns.
            m_szStage = DataIn.GetFixLenBytes();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PrepareLanternMatch();
        }
    }
}
