/*
 * Client-to-server request to start the wedding; it has no body, so doEncode writes nothing and
 * returns true.
 */
namespace PrideLor.Client.Network.Wedding
{
    public class GameMsg_C2S_RequestStartWedding : GameMsgBase
    {
        public GameMsg_C2S_RequestStartWedding() : base(GameMsgType.MSG_C2S_RequestStartWedding)
        {
        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
