namespace PrideLor.Client.Network.Guide
{
    public class GameMsg_C2S_CompleteTeachGuide : GameMsgBase
    {
        public GameMsg_C2S_CompleteTeachGuide() : base(GameMsgType.MSG_C2S_CompleteTeachGuide) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // No body; the message alone records the teaching guide as done.
            return true;
        }
    }
}
