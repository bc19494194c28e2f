/*
 * Encodes a role rename request whose body is the new name, written by PutString. The constructor
 * sets the name to String.Empty, so an unassigned name is encoded as an empty string rather than
 * null.
 */
using System;

namespace PrideLor.Client.Network.Player
{
    public class GameMsg_C2S_ChangeRoleName : GameMsgBase
    {
        public GameMsg_C2S_ChangeRoleName()
            : base(GameMsgType.MSG_C2S_ChangeRoleName)
        {
            m_strRoleName = String.Empty;
        }

        public String m_strRoleName;

        public override bool doEncode(NetWriteBuffer DataOut)
        {
           
            DataOut.PutString(m_strRoleName);

            return true;
        }
    }
}
