/*
 * Decodes the server's experience card info reply by handing the whole body to
 * ExperienceCardInfo's decoder, which keeps the result.
 */
using PrideLor.Client.Network.Experience;

namespace PrideLor.Client.Network.Guide
{
    public class GameMsg_S2C_ExperienceCardInfoRes : GameMsgBase
    {
        public ExperienceCardInfo m_ExperienceCardInfo = new ExperienceCardInfo();

        public GameMsg_S2C_ExperienceCardInfoRes() : base(GameMsgType.MSG_S2C_ExperienceCardInfoRes) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The body layout is set by ExperienceCardInfo; this message adds no fields of its
            // own, and it reports success whatever that decoder returns.
            m_ExperienceCardInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ExperienceCardInfoRes();
        }
    }
}
