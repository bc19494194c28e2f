/*
 * Outgoing pet-list page request: doEncode writes the page number and then the count as signed
 * ints, and nothing validates them, so negative values go out unchanged.
 */
using UnityEngine;

namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_C2S_RequestMyPetList : GameMsgBase
    {
        //InComing

        //OutGoing
        public int m_nRequestPage = 0;
        public int m_nRequestCount = 0;

        public GameMsg_C2S_RequestMyPetList()
            : base(GameMsgType.MSG_C2S_RequestMyPetList)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nRequestPage);
            DataOut.PutInt(m_nRequestCount);
            return true;
        }
    }
}
