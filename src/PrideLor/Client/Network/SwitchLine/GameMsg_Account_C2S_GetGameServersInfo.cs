/*
 * Defines an account client-to-server message tagged MSG_Account_C2S_GetGameServersInfo with no
 * body: doEncode writes nothing and returns true.
 */
namespace PrideLor.Client.Network.SwitchLine
{
    public class GameMsg_Account_C2S_GetGameServersInfo : GameMsgBase
    {
        public GameMsg_Account_C2S_GetGameServersInfo() : base(GameMsgType.MSG_Account_C2S_GetGameServersInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
