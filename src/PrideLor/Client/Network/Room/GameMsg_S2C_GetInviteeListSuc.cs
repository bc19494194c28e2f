/*
 * Incoming list of invitee entries: an unsigned 16-bit count followed by that many
 * InviteePlayerInfo records, each decoded in turn from the same buffer.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Room;

namespace PrideLor.Client.Network.Room
{
    public class GameMsg_S2C_GetInviteeListSuc : GameMsgBase
    {
        private ushort m_nPlayerCount;
        public List<InviteePlayerInfo> m_InviteeInfoList = new List<InviteePlayerInfo>();

        public GameMsg_S2C_GetInviteeListSuc() : base(GameMsgType.MSG_S2C_GetInviteeListSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The count is a ushort, so at most 65535 entries are read; a count of 0 leaves the
            // list empty.
            m_nPlayerCount = DataIn.GetUShort();

            for (int idx = 0; idx < m_nPlayerCount; ++idx)
            {
                InviteePlayerInfo InviteeInfo = new InviteePlayerInfo();
                InviteeInfo.doDecode(DataIn);
                // Entries are appended to the list created at construction, so decoding one
                // instance twice keeps the earlier entries.
                m_InviteeInfoList.Add(InviteeInfo);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetInviteeListSuc();
        }
    }
}
