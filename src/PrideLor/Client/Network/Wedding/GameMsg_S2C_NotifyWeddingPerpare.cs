/*
 * Server-to-client notice before a wedding, read in order as a signed int line id, a line name via
 * GetPerfixString, a uint room id and a uint time; m_LineId is the only signed field.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_S2C_NotifyWeddingPerpare : GameMsgBase
    {
        public int m_LineId = 0;
        public string m_strLineName = string.Empty;
        public uint m_RoomId = 0;
        public uint m_Time = 0;
        public GameMsg_S2C_NotifyWeddingPerpare() : base(GameMsgType.MSG_S2C_NotifyWeddingPerpare)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_LineId = DataIn.GetInt();
            m_strLineName = DataIn.GetPerfixString();
            m_RoomId = DataIn.GetUInt();
            m_Time = DataIn.GetUInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyWeddingPerpare();
        }
    }
}
