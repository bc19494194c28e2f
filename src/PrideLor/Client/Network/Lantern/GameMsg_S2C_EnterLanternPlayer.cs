/*
 * Decodes a server notice for a player entering the lantern room by handing the whole payload to
 * RoomPlayerInfo.doDecode_Lantern on the instance created with the message, so how many bytes it
 * reads depends entirely on that method.
 */
using PrideLor.Client.Network;

namespace PrideLor.Client.Network.Lantern
{   
    public class GameMsg_S2C_EnterLanternPlayer : GameMsgBase
    {
        public PrideLor.Client.Network.Room.RoomPlayerInfo m_PlayerInfo = new PrideLor.Client.Network.Room.RoomPlayerInfo();
        public GameMsg_S2C_EnterLanternPlayer()
            : base(GameMsgType.MSG_S2C_EnterLanternPlayer)
        {
        }
        
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_PlayerInfo.doDecode_Lantern(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterLanternPlayer();
        }
    }
}
