/*
 * Client request for a BigMama guide reward. The reward type goes out as a single byte, so it is
 * limited to 0–255.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
    public class GameMsg_C2S_RequestBigMamaGuideReward : GameMsgBase
    {
        public GameMsg_C2S_RequestBigMamaGuideReward() : base(GameMsgType.MSG_C2S_RequestBigMamaGuideReward) { }

        public byte m_nRewardType;

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRewardType);
            return true;
        }
    }
}
