/*
 * Client notice that the BigMama guide is complete. It has no payload, so doEncode writes nothing
 * and returns true.
 */
using UnityEngine;

namespace PrideLor.Client.Network.DanceGroup
{
    public class GameMsg_C2S_CompleteBigMamaGuide : GameMsgBase
    {
        public GameMsg_C2S_CompleteBigMamaGuide() : base(GameMsgType.MSG_C2S_CompleteBigMamaGuide) { }
        

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
