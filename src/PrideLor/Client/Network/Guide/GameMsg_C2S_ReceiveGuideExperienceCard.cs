namespace PrideLor.Client.Network.Guide
{
    public class GameMsg_C2S_ReceiveGuideExperienceCard : GameMsgBase
    {
        public GameMsg_C2S_ReceiveGuideExperienceCard() : base(GameMsgType.MSG_C2S_ReceiveGuideExperienceCard) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // No body; asks for the mall guide's experience card.
            return true;
        }
    }
}
