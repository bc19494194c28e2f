/*
 * Outgoing grid-unlock request carrying one signed count; doEncode writes it unvalidated, so zero
 * or negative values go out as set.
 */
using UnityEngine;

namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_C2S_RequestUnlockPetGrid : GameMsgBase
    {
        //InComing

        //OutGoing
        public int m_nRequestCount = 0;

        public GameMsg_C2S_RequestUnlockPetGrid()
            : base(GameMsgType.MSG_C2S_RequestUnlockPetGrid)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nRequestCount);
            return true;
        }
    }
}
