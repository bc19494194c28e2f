/*
 * Incoming message whose body is a single RoomPlayerInfo; doDecode hands the whole read buffer to
 * that object, and the static CreateMsg supplies fresh instances for decoding.
 */
using System.Net.Sockets;

namespace PrideLor.Client.Network.Room
{
    public class GameMsg_S2C_EnterPlayer : GameMsgBase
    {
        public RoomPlayerInfo m_PlayerInfo = new RoomPlayerInfo();   

        public GameMsg_S2C_EnterPlayer() : base(GameMsgType.MSG_S2C_EnterPlayer)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_PlayerInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterPlayer();
        }
    }
}
