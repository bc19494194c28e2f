/*
 * Registers a handler for the server's announcement-update message and passes each such message's
 * version and list to AnnouncementData.SetAnnounce, which replaces the held lists and renumbers
 * entries from 1.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;

namespace PrideLor.Client.Logic.Announcement
{
    /// <summary>
    /// Keeps AnnouncementData up to date from the announcement messages.
    /// </summary>
    public class AnnouncementLogic : BaseLogic
    {
        public AnnouncementLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateAnnouncement, OnUpdateAnnouncement);
        }

        public static AnnouncementLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new AnnouncementLogic(netObserver);
        }

        private void OnUpdateAnnouncement(GameMsgBase msg)
        {
            GameMsg_S2C_UpdateAnnouncement recvMsg = msg as GameMsg_S2C_UpdateAnnouncement;
            // A message that is not a GameMsg_S2C_UpdateAnnouncement casts to null and is ignored,
            // so the held announcements stay as they were.
            if (recvMsg != null)
            {
                AnnouncementData.SetAnnounce(recvMsg.m_AnnounceVersion, recvMsg.m_AnnounceList);
            }
        }
    }
}
