/*
 * Encodes a signature change request. The body is the single string m_strChangeSignature, which
 * starts as String.Empty rather than null.
 */
using System;

namespace PrideLor.Client.Network.Player
{
    public class GameMsg_C2S_ChangeSignature : GameMsgBase
    {
        public GameMsg_C2S_ChangeSignature()
            : base(GameMsgType.MSG_C2S_ChangeSignature)
        {
            m_strChangeSignature = String.Empty;
        }

        public String m_strChangeSignature;

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strChangeSignature);
            return true;
        }
    }
}
