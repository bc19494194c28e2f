/*
 * Decodes the signature change result as a result byte followed by a string read with
 * GetPerfixString; unlike the rename reply, there is no role ID. CreateMsg returns a new instance
 * with the result at 0 and an empty string.
 */
using System;

namespace PrideLor.Client.Network.Player
{
    public class GameMsg_S2C_ChangeSignature : GameMsgBase
    {
        public GameMsg_S2C_ChangeSignature() : base(GameMsgType.MSG_S2C_ChangeSignatureRes)
        {
            m_nRes = 0;
            m_str = String.Empty;
        }

        public byte m_nRes;
        public String m_str;

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeSignature();
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRes = DataIn.GetByte(); //0，成功 1，服务器内部错误3002 2，长度不足 3，如果长度大于120转发出错 包含敏感字 3017
            m_str = DataIn.GetPerfixString(); //成功则返回成功的签名，错误则返回原来的签名
            return true;
        } 
    }
}
