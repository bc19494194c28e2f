/*
 * Server-to-client notice of a wedding room state change, whose single field m_IsValid starts
 * false and is read with GetBool.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_S2C_WeddingRoomStateChanged : GameMsgBase
    {
        public bool m_IsValid = false;
        public GameMsg_S2C_WeddingRoomStateChanged() : base(GameMsgType.MSG_S2C_WeddingRoomStateChanged)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_IsValid = DataIn.GetBool();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_WeddingRoomStateChanged();
        }
    }
}
