/*
 * Models a server message with an empty payload: doDecode reads nothing and succeeds, so the
 * arrival of this message type is the whole signal.
 */
using PrideLor.Client.Network;

namespace PrideLor.Client.Network.Login
{
    public class GameMsg_S2C_AccountNotActive : GameMsgBase
    {
        public GameMsg_S2C_AccountNotActive()
            : base(GameMsgType.MSG_ACCOUNT_NotActivated)
        {
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AccountNotActive();
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }
    }
}
