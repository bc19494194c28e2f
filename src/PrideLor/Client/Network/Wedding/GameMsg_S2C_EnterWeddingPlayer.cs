/*
 * Server-to-client notice that a player entered the wedding room; doDecode passes the buffer to
 * the WeddingRoomPlayer created along with the message, so decoding fills an existing object.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_S2C_EnterWeddingPlayer : GameMsgBase
    {
        public WeddingRoomPlayer m_PlayerInfo = new WeddingRoomPlayer();
        public GameMsg_S2C_EnterWeddingPlayer() : base(GameMsgType.MSG_S2C_EnterWeddingPlayer)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_PlayerInfo.DoDecode(DataIn);
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterWeddingPlayer();
        }
    }
}
