namespace PrideLor.Client.Network.Guide
{
    public class GameMsg_C2S_CompleteDanceAni : GameMsgBase
    {
        public GameMsg_C2S_CompleteDanceAni() : base(GameMsgType.MSG_C2S_CompleteDanceAni) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // No body; the message alone records the opening dance animation as seen.
            return true;
        }
    }
}
