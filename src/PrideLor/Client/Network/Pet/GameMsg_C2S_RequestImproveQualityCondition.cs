/*
 * Outgoing quality-condition query whose payload is one unsigned pet ID; doEncode writes it with
 * no null check on the buffer.
 */
using UnityEngine;

namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_C2S_RequestImproveQualityCondition : GameMsgBase
    {
        //InComing

        //OutGoing
        public uint m_nImprovePetID = 0;

        public GameMsg_C2S_RequestImproveQualityCondition()
            : base(GameMsgType.MSG_C2S_RequestImproveQualityCondition)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nImprovePetID);
            return true;
        }
    }
}
