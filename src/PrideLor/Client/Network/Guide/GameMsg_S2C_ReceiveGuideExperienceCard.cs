/*
 * Decodes the server's one-byte result for the guide experience card request.
 */
namespace PrideLor.Client.Network.Guide
{
    public class GameMsg_S2C_ReceiveGuideExperienceCard : GameMsgBase
    {
        /// <summary>
        /// 0 when the card was given.
        /// </summary>
        public byte m_Res;

        public GameMsg_S2C_ReceiveGuideExperienceCard() : base(GameMsgType.MSG_S2C_ReceiveGuideExperienceCard) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The body is exactly this one byte; nothing else is read.
            m_Res = DataIn.GetByte();
            return true;
        }

        /// <summary>
        /// Returns a new instance on each call, ready to be decoded.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ReceiveGuideExperienceCard();
        }
    }
}
