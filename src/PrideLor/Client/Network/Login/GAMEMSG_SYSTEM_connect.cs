using PrideLor.Client.Network;

namespace PrideLor.Client.Network.Login
{
    /// <summary>
    /// Raised by NetworkMgr, not read from the wire: the outcome of a connection attempt.
    /// </summary>
    public class GAMEMSG_SYSTEM_connect : GameMsgBase
    {
        public bool m_bSucceed;

        public GAMEMSG_SYSTEM_connect()
            : base(GameMsgType.MSG_SYSTEM_Connect)
        {
        }
    }
}
