/*
 * Client request for BigMama stage info. It has no fields, and doEncode writes nothing before
 * returning true.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
    public class GameMsg_C2S_RequestBigMamaStageInfo : GameMsgBase
    {
        public GameMsg_C2S_RequestBigMamaStageInfo() : base(GameMsgType.MSG_C2S_RequestBigMamaStageInfo) { }


        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
