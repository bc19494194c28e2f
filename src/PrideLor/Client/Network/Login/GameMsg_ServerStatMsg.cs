/*
 * Declares the account server-state message with line ID, state and name fields; its decode step
 * reads nothing from the buffer and returns true, so the fields keep their defaults.
 */
using PrideLor.Client.Common;

using System.Security.Cryptography;

namespace PrideLor.Client.Network.Login
{
    public class GameMsg_ServerStatMsg : GameMsgBase
    {
        public int m_nLineID;                   // 游戏线ID
        public int m_nStat;                     // 游戏线状态
        public string m_strServerName;          // 游戏线的名字
        public GameMsg_ServerStatMsg() : base(GameMsgType.MSG_ACCOUNT_ServerState)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null != DataIn)
            {
            }
            return true;
        }
    };
}
