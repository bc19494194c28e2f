namespace PrideLor.Client.Network.Guide
{
    public class GameMsg_C2S_ExperienceCardInfo : GameMsgBase
    {
        public GameMsg_C2S_ExperienceCardInfo() : base(GameMsgType.MSG_C2S_ExperienceCardInfo) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // No body; asks for the role's experience card info.
            return true;
        }
    }
}
