/*
 * Sends stamina to a list of friends, encoding a 16-bit count and then each recipient id as an
 * unsigned 32-bit value.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    //赠送体力
    public class GameMsg_C2S_GiveVitToFriend : GameMsgBase
    {
        public GameMsg_C2S_GiveVitToFriend()
            : base(GameMsgType.MSG_C2S_GiveVitToFriend)
        { }

        public List<uint> m_SendIdList = new List<uint>();

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // bRet stays false when the buffer is null, so the caller sees failure and nothing is
            // written.
            bool bRet = false;
            if (DataOut != null)
            {
                ushort nCount = (ushort)m_SendIdList.Count;
                DataOut.PutUShort(nCount);
                for(int i = 0; i < m_SendIdList.Count; ++i)
                {
                    DataOut.PutUInt(m_SendIdList[i]);
                }  
                bRet = true;
            }
            return bRet;
        }
    }
}
