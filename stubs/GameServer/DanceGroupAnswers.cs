// Stand-in for the game server's dance groups: the hall's list, founding a group with a dance group card, a group's and one's own group's info.
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;

namespace GameServer
{
    /// <summary>
    /// The dance groups founded in this run. Founding takes one dance group card (item 31010, an
    /// in-game item; ItemAnswers gives new roles a few) from the founder's bag; the founder is
    /// the leader and first member. A role's group is sent as it enters the world and when it
    /// asks for it, in the layouts GameMsg_S2C_DanceGroupInfo and GameMsg_S2C_SendDanceGroupInfo
    /// read.
    /// </summary>
    public class DanceGroupAnswers
    {
        public const uint DanceGroupCard = 31010;
        public const ushort MaxMemberCount = 30;
        public const ushort ResultOK = 0;
        // The client names only results 0 and 1 (ECreateDanceGroupResult); its tips table gives
        // each code its text. These are the refusals of this stand-in.
        public const ushort ResultRefused = 2;
        public const ushort ResultNotFound = 1;

        public class Group
        {
            public uint m_nGroupID;
            public string m_strName = string.Empty;
            public string m_strProfile = string.Empty;
            public ushort m_nBadge;
            public uint m_nCreateTime;
            public Role m_Leader;
            public List<Role> m_Members = new List<Role>();
        }

        private readonly GameServer m_Server;
        private readonly ItemAnswers m_Items;
        private readonly List<Group> m_Groups = new List<Group>();
        private readonly Dictionary<uint, Group> m_GroupOfRole = new Dictionary<uint, Group>();
        private uint m_nNextGroupID = 100;

        public DanceGroupAnswers(GameServer server, ItemAnswers items)
        {
            m_Server = server;
            m_Items = items;
        }

        public static DanceGroupAnswers Attach(GameServer server, ItemAnswers items)
        {
            DanceGroupAnswers groups = new DanceGroupAnswers(server, items);
            server.DanceGroupWriter = groups.WriteDanceGroupInfo;
            server.Register(GameMsgType.MSG_C2S_GetDanceGroupInfoList, groups.OnGetList);
            server.Register(GameMsgType.MSG_C2S_GetDanceGroupInfo, groups.OnGetInfo);
            server.Register(GameMsgType.MSG_C2S_CreateDanceGroup, groups.OnCreate);
            server.Register(GameMsgType.MSG_C2S_RequestMyDanceGroup, groups.OnRequestMyGroup);
            return groups;
        }

        /// <summary>
        /// The id of the role's group; 0: none.
        /// </summary>
        public uint GroupOf(uint roleID)
        {
            Group group;
            return m_GroupOfRole.TryGetValue(roleID, out group) ? group.m_nGroupID : 0;
        }

        /// <summary>
        /// The role's group; null: none.
        /// </summary>
        public Group GroupOfRole(uint roleID)
        {
            Group group;
            return m_GroupOfRole.TryGetValue(roleID, out group) ? group : null;
        }

        private static Role RoleOf(Session session)
        {
            return session.m_Account != null ? session.m_Account.m_Role : null;
        }

        private Group Find(uint groupID)
        {
            foreach (Group group in m_Groups)
            {
                if (group.m_nGroupID == groupID)
                {
                    return group;
                }
            }
            return null;
        }

        private bool IsOnline(uint roleID)
        {
            foreach (Session session in m_Server.Sessions)
            {
                Role role = RoleOf(session);
                if (role != null && role.m_nRoleID == roleID)
                {
                    return true;
                }
            }
            return false;
        }

        #region writers (in the order the client's doDecode reads)

        private static void PutSummary(NetWriteBuffer w, Group group)
        {
            w.PutUInt(group.m_nGroupID);
            w.PutString(group.m_strName);
            w.PutUInt(group.m_Leader.m_nRoleID);
            w.PutString(group.m_Leader.m_strName);
            w.PutUShort(1);
            w.PutUShort(group.m_nBadge);
            w.PutUInt(0);
            w.PutString(group.m_strProfile);
            w.PutUInt(group.m_nCreateTime);
            w.PutBool(true);
            w.PutBool(false);
            w.PutUShort((ushort)group.m_Members.Count);
            w.PutUShort(MaxMemberCount);
            w.PutBool(false);
            w.PutUShort(0);
            w.PutUShort(0);
        }

        /// <summary>
        /// The group (MyDanceGroupInfo.doDecodeAll), no applications, its members, the dance star
        /// activity's base info.
        /// </summary>
        private void PutGroupAll(NetWriteBuffer w, Group group)
        {
            w.PutUInt(group.m_nGroupID);
            w.PutString(group.m_strName);
            w.PutUInt(group.m_Leader.m_nRoleID);
            w.PutString(group.m_Leader.m_strName);
            w.PutUShort(1);
            w.PutUShort(0);
            w.PutUShort(group.m_nBadge);
            w.PutUShort(0);
            for (int i = 0; i < 6; i++)
            {
                w.PutUInt(0);
            }
            w.PutUInt(0);
            w.PutString(group.m_strProfile);
            w.PutString(string.Empty);
            w.PutUInt(group.m_nCreateTime);
            w.PutBool(true);
            w.PutUInt(0);
            w.PutUInt(0);
            for (int i = 0; i < 5; i++)
            {
                w.PutString(string.Empty);
            }
            w.PutUInt(MaxMemberCount);
            w.PutInt(0);
            w.PutUInt(0);
            w.PutUShort(0);
            w.PutUShort((ushort)group.m_Members.Count);
            foreach (Role member in group.m_Members)
            {
                w.PutByte((byte)(member == group.m_Leader ? PositionLev.Leader : PositionLev.JuniorMem));
                w.PutUInt(member.m_nRoleID);
                w.PutString(member.m_strName);
                w.PutByte(member.m_nSex);
                w.PutUShort(1);
                w.PutByte((byte)(IsOnline(member.m_nRoleID) ? DanceGroupMemberState.OnLine : DanceGroupMemberState.OffLine));
                w.PutUInt(0);
                w.PutUInt(0);
                w.PutUInt(0);
                w.PutBool(false);
                w.PutUShort(0);
                w.PutByte((byte)DanceGroupMemberType.GuestType);
            }
            w.PutUShort(0);
            w.PutUShort(0);
            w.PutUInt(0);
        }

        private void WriteDanceGroupInfo(Account account, NetWriteBuffer w)
        {
            WriteDanceGroupInfo(account.m_Role, 0, w);
        }

        private void WriteDanceGroupInfo(Role role, ushort clickPlace, NetWriteBuffer w)
        {
            Group group;
            m_GroupOfRole.TryGetValue(role.m_nRoleID, out group);
            w.PutUInt(group != null ? group.m_nGroupID : 0);
            w.PutBool(group != null);
            w.PutUShort(clickPlace);
            w.PutBool(group != null);
            if (group != null)
            {
                PutGroupAll(w, group);
            }
        }

        #endregion

        /// <summary>
        /// A page of the hall's list: begin counts from 1.
        /// </summary>
        private void OnGetList(Session session, GameMsgType msgType, byte[] body)
        {
            GetListIn req = m_Server.Read<GetListIn>(session, body);
            if (req == null)
            {
                return;
            }
            int first = (int)Math.Max(1u, req.m_nBeginIndex) - 1;
            List<Group> page = new List<Group>();
            for (int i = first; i < m_Groups.Count && page.Count < req.m_nCount; i++)
            {
                page.Add(m_Groups[i]);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SendDanceGroupInfoList, w =>
            {
                w.PutUInt(req.m_nBeginIndex);
                w.PutUShort((ushort)page.Count);
                w.PutUInt((uint)m_Groups.Count);
                w.PutUShort((ushort)page.Count);
                foreach (Group group in page)
                {
                    PutSummary(w, group);
                }
            }));
        }

        private void OnGetInfo(Session session, GameMsgType msgType, byte[] body)
        {
            GetInfoIn req = m_Server.Read<GetInfoIn>(session, body);
            if (req == null)
            {
                return;
            }
            Group group = Find(req.m_nGroupID);
            if (group == null)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetDanceGroupInfoResult, w => w.PutUShort(ResultNotFound)));
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SendSimpleDanceGroupInfo, w => PutSummary(w, group)));
        }

        /// <summary>
        /// A role without a group founds one under a name no group has, with a card from its bag:
        /// the card is taken (its bag place is sent again), then the client gets its entry into
        /// the group, the group and the result.
        /// </summary>
        private void OnCreate(Session session, GameMsgType msgType, byte[] body)
        {
            CreateIn req = m_Server.Read<CreateIn>(session, body);
            Role role = RoleOf(session);
            if (req == null || role == null)
            {
                return;
            }
            string name = req.m_strGroupName.Trim();
            bool refused = name.Length == 0 || m_GroupOfRole.ContainsKey(role.m_nRoleID);
            foreach (Group other in m_Groups)
            {
                refused |= other.m_strName == name;
            }
            uint cardKey = 0;
            ItemAnswers.ServerItem card = null;
            foreach (KeyValuePair<uint, ItemAnswers.ServerItem> kv in m_Items.GetItems(role))
            {
                if (card == null && kv.Value.m_Info.m_nType == DanceGroupCard && kv.Value.m_nCount > 0)
                {
                    cardKey = kv.Key;
                    card = kv.Value;
                }
            }
            if (refused || card == null)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_CreateDanceGroupResult, w => { w.PutUShort(ResultRefused); w.PutUInt(0); }));
                return;
            }
            card.m_nCount--;
            if (card.m_nCount == 0)
            {
                m_Items.GetItems(role).Remove(cardKey);
            }
            m_Items.SendPlace(session, (ushort)(cardKey >> 16), (ushort)(cardKey & 0xFFFF));

            Group group = new Group() { m_nGroupID = ++m_nNextGroupID, m_strName = name, m_strProfile = req.m_GroupIntro, m_nBadge = req.m_nGroupLogo, m_Leader = role };
            group.m_nCreateTime = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            group.m_Members.Add(role);
            m_Groups.Add(group);
            m_GroupOfRole[role.m_nRoleID] = group;

            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_EnterDanceGroupSuccess, w => w.PutUInt(group.m_nGroupID)));
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SendDanceGroupInfo, w => PutGroupAll(w, group)));
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_CreateDanceGroupResult, w => { w.PutUShort(ResultOK); w.PutUInt(0); }));
        }

        private void OnRequestMyGroup(Session session, GameMsgType msgType, byte[] body)
        {
            RequestMyGroupIn req = m_Server.Read<RequestMyGroupIn>(session, body);
            Role role = RoleOf(session);
            if (req == null || role == null)
            {
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_DanceGroupInfo, w => WriteDanceGroupInfo(role, req.m_ClickPlace, w)));
        }

        #region the dance group requests as the server reads them

        public class GetListIn : GameMsg_C2S_GetDanceGroupInfoList
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nBeginIndex = DataIn.GetUInt();
                m_nCount = DataIn.GetUShort();
                return true;
            }
        }

        public class GetInfoIn : GameMsg_C2S_GetDanceGroupInfo
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nGroupID = DataIn.GetUInt();
                return true;
            }
        }

        public class CreateIn : GameMsg_C2S_CreateDanceGroup
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_strGroupName = DataIn.GetPerfixString();
                m_nGroupLogo = DataIn.GetUShort();
                m_GroupIntro = DataIn.GetPerfixString();
                return true;
            }
        }

        public class RequestMyGroupIn : GameMsg_C2S_RequestMyDanceGroup
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_ClickPlace = DataIn.GetUShort();
                return true;
            }
        }

        #endregion
    }
}
