/*
 * Outgoing quality-improvement request whose whole payload is one unsigned pet ID; doEncode writes
 * it without checking the buffer for null.
 */
using UnityEngine;

namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_C2S_RequestImproveQuality : GameMsgBase
    {
        //InComing

        //OutGoing
        public uint m_nImprovePetID = 0;

        public GameMsg_C2S_RequestImproveQuality()
            : base(GameMsgType.MSG_C2S_RequestImproveQuality)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nImprovePetID);
            return true;
        }
    }
}
