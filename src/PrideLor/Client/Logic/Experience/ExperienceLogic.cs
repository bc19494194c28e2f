/*
 * Registers handlers for the trial card reply and notice messages. Each handler stores the card
 * info its message carries into ExperienceData. The stored value is replaced outright, not merged,
 * so whichever message arrives last decides what ExperienceData holds.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Guide;

namespace PrideLor.Client.Logic.Experience
{
    /// <summary>
    /// Routes the trial card replies and notices into ExperienceData.
    /// </summary>
    public class ExperienceLogic : BaseLogic
    {
        public ExperienceLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static ExperienceLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new ExperienceLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            // Keeps the base class registrations before adding this logic's own two handlers.
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExperienceCardInfoRes, OnExperienceCardInfoRes);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ExperienceCardInfoNotify, OnExperienceCardInfoNotify);
        }

        private void OnExperienceCardInfoRes(GameMsgBase msg)
        {
            GameMsg_S2C_ExperienceCardInfoRes m = msg as GameMsg_S2C_ExperienceCardInfoRes;
            // The as-cast gives null for a message of another type, and such a message is ignored.
            if (m != null)
            {
                ExperienceData.m_ExperienceCardInfo = m.m_ExperienceCardInfo;
            }
        }

        private void OnExperienceCardInfoNotify(GameMsgBase msg)
        {
            GameMsg_S2C_ExperienceCardInfoNotify m = msg as GameMsg_S2C_ExperienceCardInfoNotify;
            if (m != null)
            {
                // The notice is handled exactly like the reply, so a later notice overwrites the
                // reply's data.
                ExperienceData.m_ExperienceCardInfo = m.m_ExperienceCardInfo;
            }
        }
    }
}
