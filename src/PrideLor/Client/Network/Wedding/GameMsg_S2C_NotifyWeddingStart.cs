/*
 * Server-to-client notice that the wedding began; the fields are declared groom, bride, date,
 * bless value, but the wire order starts with the bless value, and doDecode follows the wire.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_S2C_NotifyWeddingStart : GameMsgBase
    {
        public uint m_GroomId = 0;
        public uint m_Brideid = 0;
        public uint m_WeddingDate = 0;
        public uint m_BlessValue = 0;

        public GameMsg_S2C_NotifyWeddingStart() : base(GameMsgType.MSG_S2C_NotifyWeddingStart)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_BlessValue = DataIn.GetUInt();
            m_GroomId = DataIn.GetUInt();
            m_Brideid = DataIn.GetUInt();
            m_WeddingDate = DataIn.GetUInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyWeddingStart();
        }
    }
}
