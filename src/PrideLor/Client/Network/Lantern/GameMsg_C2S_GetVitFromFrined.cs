/*
 * Builds the request that accepts gifts from friends: the id list is written as a 16-bit count
 * followed by one unsigned 32-bit id per entry.
 */
using System;
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
    //领取礼物
    public class GameMsg_C2S_GetVitFromFrined : GameMsgBase
    {
        public GameMsg_C2S_GetVitFromFrined()
            : base(GameMsgType.MSG_C2S_GetVitFromFrined)
        { }

        //全部接受
        public List<uint> m_AcceptIdList = new List<uint>();

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // A null buffer returns false with nothing written; an empty list still encodes, as a
            // count of zero.
            if (DataOut != null)
            {
                ushort nCount = (ushort)(m_AcceptIdList.Count);
                DataOut.PutUShort(nCount);
                for (int i = 0; i < m_AcceptIdList.Count; ++i)
                {
                    DataOut.PutUInt(m_AcceptIdList[i]);
                }
                return true;
            }
            return false;
        }
    }
}
