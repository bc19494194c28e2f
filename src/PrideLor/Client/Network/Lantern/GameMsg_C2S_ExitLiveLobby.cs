/*
 * An empty request to leave the live lobby; doEncode adds no payload and returns true.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class GameMsg_C2S_ExitLiveLobby : GameMsgBase
    {
        public GameMsg_C2S_ExitLiveLobby() : base(GameMsgType.MSG_C2S_ExitLiveLobby)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
