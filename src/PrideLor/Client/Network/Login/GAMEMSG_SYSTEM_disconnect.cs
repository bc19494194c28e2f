/*
 * Declares an internal message that has only the disconnect type, with no encode or decode code.
 */
using PrideLor.Client.Network;

namespace PrideLor.Client.Network.Login
{
    class GAMEMSG_SYSTEM_disconnect : GameMsgBase
    {
        public GAMEMSG_SYSTEM_disconnect()
            : base(GameMsgType.MSG_SYSTEM_Disconnect)
        {
        }
    }
}
