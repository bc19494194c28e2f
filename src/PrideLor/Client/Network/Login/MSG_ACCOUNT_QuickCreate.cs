/*
 * Pairs an empty request, which writes nothing in doEncode, with a reply that carries a result
 * code and three strings.
 */
using PrideLor.Client.Network;

namespace PrideLor.Client.Network.Login
{
    public class GameMsg_QuickCreateAccount : GameMsgBase
    {
        public GameMsg_QuickCreateAccount()
            :base(GameMsgType.MSG_ACCOUNT_QuickCreateAccoout)
        {
        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_QuickCreateAccountRes : GameMsgBase
    {
        public int m_nRes; //0成功，1失败
        public string m_strAccount;//返回的账号
        public string m_strPwd;//返回的密码
        public string m_strError;

        public GameMsg_QuickCreateAccountRes()
            : base(GameMsgType.MSG_ACCOUNT_QuickCreateAccooutResult)
        {
        }

        /// <summary>
        /// Reads the result byte, widened into the int field, then the error, account and password
        /// strings, which is not the order the fields are declared in. When DataIn is null nothing
        /// is read, the strings stay null, and true is still returned.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null) {
                m_nRes = DataIn.GetByte();
                m_strError = DataIn.GetPerfixString();
                m_strAccount = DataIn.GetPerfixString();
                m_strPwd = DataIn.GetPerfixString();
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_QuickCreateAccountRes();
        }
    }
}
