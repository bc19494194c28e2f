/*
 * An empty request to enter the live lobby; doEncode writes no payload and returns true.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class GameMsg_C2S_EnterLiveLobby : GameMsgBase
    {
        public GameMsg_C2S_EnterLiveLobby() : base(GameMsgType.MSG_C2S_EnterLiveLobby)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
