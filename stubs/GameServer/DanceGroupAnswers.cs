// Stand-in for the game server's dance groups: the hall's list and search, founding, joining (applications, the reply, invitations), a group's and one's own group's info, its members and their management, resources, upgrades, records, the group's shop and its activities (the fire star in DanceGroupAnswers.Star.cs).
using System;
using System.Collections.Generic;
using System.IO;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;
using PrideLor.Client.Network.Room;

namespace GameServer
{
    /// <summary>
    /// The dance groups founded in this run. Founding takes one dance group card (item 31010, an
    /// in-game item; ItemAnswers gives new roles a few) from the founder's bag; the founder is
    /// the leader and first member. Roles join by an application the leader (or a vice leader or
    /// operator) allows, or by accepting a member's invitation. Members contribute the resource
    /// items 31012 to 31014 to the group; the leader upgrades the group with them. A role's group
    /// is sent as it enters the world and when it asks for it, in the layouts
    /// GameMsg_S2C_DanceGroupInfo and GameMsg_S2C_SendDanceGroupInfo read; each change goes to the
    /// members online.
    /// </summary>
    public partial class DanceGroupAnswers
    {
        public const uint DanceGroupCard = 31010;
        public const uint ResourceA = 31012;
        public const ushort MaxMemberCount = 30;
        public const int MaxApplications = 5;
        public const uint ApplicationSeconds = 7 * 86400;
        /// <summary>The resources of each kind that an upgrade takes, per level of the group.</summary>
        public const uint UpgradeCostPerLevel = 3;
        public const ushort ResultOK = 0;
        // The client names a few results of some requests (ECreateDanceGroupResult,
        // EApplyDanceGroupResult, the invitation's, a rename's 6 and 7, the emblem's 5 and 8); its
        // tips table gives each result of a request its text ("DanceGroup_<request>Res_<code>").
        // These are the refusals of this stand-in, numbered past the client's.
        public const ushort ResultNotFound = 10;
        public const ushort ResultRefused = 11;
        public const ushort ResultNoRight = 12;
        public const ushort ResultHasGroup = 13;
        public const ushort ResultFull = 14;
        public const ushort ResultNoResource = 15;
        public const string JoinRecord = "{0} joined the group";
        public const string LeaveRecord = "{0} left the group";
        public const string ContributeRecord = "{0} contributed {1} resources";
        public const string UpgradeRecord = "The group rose to level {0}";
        public const string LeaderRecord = "{0} is the new leader";

        public class Member
        {
            public Role m_Role;
            public PositionLev m_Position;
            public uint m_nContribution;
            public uint m_nTotalContribution;
        }

        public class Applicant
        {
            public Role m_Role;
            public uint m_nTime;
        }

        public class Group
        {
            public uint m_nGroupID;
            public string m_strName = string.Empty;
            public string m_strProfile = string.Empty;
            public string m_strAnnouncement = string.Empty;
            public ushort m_nBadge;
            public ushort m_nEffect;
            public ushort m_nColor;
            public ushort m_nLevel = 1;
            public uint[] m_Res = new uint[3];
            public uint m_nCreateTime;
            /// <summary>When dissolving was asked and when it was called off (0: never).</summary>
            public uint m_nDismissTime;
            public uint m_nCancelDismissTime;
            /// <summary>The position names, leader first (PositionLev.Leader) down to the junior members.</summary>
            public string[] m_TitleNames = new string[5] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
            public List<Member> m_Members = new List<Member>();
            public List<Applicant> m_Applicants = new List<Applicant>();
            public List<DanceGroupRecordInfo> m_Records = new List<DanceGroupRecordInfo>();
            /// <summary>The ceremonies the group has applied for (MyDanceGroupInfo.m_nCeremonyCount).</summary>
            public int m_nCeremonyCount;
            /// <summary>The members who joined and have not yet been welcomed in a ceremony.</summary>
            public HashSet<uint> m_Newcomers = new HashSet<uint>();
            /// <summary>The fire star's current star (past the last one once all are lit) and its power.</summary>
            public ushort m_nStarLevel = 1;
            public uint m_nStarPower;
            /// <summary>The lit stars whose packet each member has opened.</summary>
            public Dictionary<uint, List<ushort>> m_OpenedPackets = new Dictionary<uint, List<ushort>>();

            public Member Leader
            {
                get { return m_Members.Find(m => m.m_Position == PositionLev.Leader); }
            }

            public Member MemberOf(uint roleID)
            {
                return m_Members.Find(m => m.m_Role.m_nRoleID == roleID);
            }

            public uint UpgradeCost
            {
                get { return m_nLevel * UpgradeCostPerLevel; }
            }
        }

        /// <summary>
        /// A good of the group's shop: an item for gold and the contribution it takes.
        /// </summary>
        public class ShopGood
        {
            public uint m_nIndex;
            public uint m_nItemType;
            public uint m_nGold;
            public uint m_nContribution;
        }

        public static readonly ShopGood[] Shop =
        {
            new ShopGood() { m_nIndex = 1, m_nItemType = 50005, m_nGold = 100 },
            new ShopGood() { m_nIndex = 2, m_nItemType = 50001, m_nGold = 200, m_nContribution = 3 },
        };
        public const byte ShopMoneyGold = (byte)Money_Type.GoldCoin;

        /// <summary>The music and scene the activities' matches are danced to.</summary>
        public const short MatchMusic = 101;
        public const byte MatchScene = 1;

        private readonly GameServer m_Server;
        private readonly ItemAnswers m_Items;
        private readonly MallAnswers m_Mall;
        private readonly RoomAnswers m_Rooms;
        private readonly Dictionary<Session, KeyValuePair<RoomAnswers.ServerRoom, Action<Session, RoomAnswers.ServerRoom>>> m_Matches = new Dictionary<Session, KeyValuePair<RoomAnswers.ServerRoom, Action<Session, RoomAnswers.ServerRoom>>>();
        private readonly List<Group> m_Groups = new List<Group>();
        private readonly Dictionary<uint, Group> m_GroupOfRole = new Dictionary<uint, Group>();
        private uint m_nNextGroupID = 100;

        public DanceGroupAnswers(GameServer server, ItemAnswers items, MallAnswers mall, RoomAnswers rooms)
        {
            m_Server = server;
            m_Items = items;
            m_Mall = mall;
            m_Rooms = rooms;
        }

        public static DanceGroupAnswers Attach(GameServer server, ItemAnswers items, MallAnswers mall, RoomAnswers rooms)
        {
            DanceGroupAnswers groups = new DanceGroupAnswers(server, items, mall, rooms);
            rooms.OutsideMatch = groups.OnMatchRequest;
            server.DanceGroupWriter = groups.WriteDanceGroupInfo;
            server.Register(GameMsgType.MSG_C2S_GetDanceGroupInfoList, groups.OnGetList);
            server.Register(GameMsgType.MSG_C2S_GetDanceGroupInfoByName, groups.OnGetByName);
            server.Register(GameMsgType.MSG_C2S_GetDanceGroupInfo, groups.OnGetInfo);
            server.Register(GameMsgType.MSG_C2S_CreateDanceGroup, groups.OnCreate);
            server.Register(GameMsgType.MSG_C2S_RequestMyDanceGroup, groups.OnRequestMyGroup);
            server.Register(GameMsgType.MSG_C2S_RequestEnterDanceGroup, groups.OnRequestEnter);
            server.Register(GameMsgType.MSG_C2S_CancelRequestEnterDanceGroup, groups.OnCancelRequestEnter);
            server.Register(GameMsgType.MSG_C2S_ReplyRequestEnterDanceGroup, groups.OnReplyRequestEnter);
            server.Register(GameMsgType.MSG_C2S_ReplyRequestListEnterDanceGroup, groups.OnReplyRequestList);
            server.Register(GameMsgType.MSG_C2S_InviteDanceGroupMember, groups.OnInvite);
            server.Register(GameMsgType.MSG_C2S_AcceptDanceGroupMemberInvitation, groups.OnAcceptInvitation);
            server.Register(GameMsgType.MSG_C2S_ExitDanceGroup, groups.OnExit);
            server.Register(GameMsgType.MSG_C2S_KickOutDanceGroupMember, groups.OnKickOut);
            server.Register(GameMsgType.MSG_C2S_ChangeDanceGroupLeader, groups.OnChangeLeader);
            server.Register(GameMsgType.MSG_C2S_ChangeDanceGroupTitle, groups.OnChangePosition);
            server.Register(GameMsgType.MSG_C2S_DismissDanceGroup, groups.OnDismiss);
            server.Register(GameMsgType.MSG_C2S_CancelDismissDanceGroup, groups.OnCancelDismiss);
            server.Register(GameMsgType.MSG_C2S_UpdateDanceGroupColor, groups.OnUpdateColor);
            server.Register(GameMsgType.MSG_C2S_UpdateDanceGroupBadge, groups.OnUpdateBadge);
            server.Register(GameMsgType.MSG_C2S_UpdateDanceGroupTitleName, groups.OnUpdateTitleName);
            server.Register(GameMsgType.MSG_C2S_UpdateDanceGroupProfile, groups.OnUpdateProfile);
            server.Register(GameMsgType.MSG_C2S_UpdateDanceGroupAnnouncement, groups.OnUpdateAnnouncement);
            server.Register(GameMsgType.MSG_C2S_RequestChangeDanceGroupName, groups.OnChangeName);
            server.Register(GameMsgType.MSG_C2S_RequestContribute, groups.OnContribute);
            server.Register(GameMsgType.MSG_C2S_RequestUpgradeGroup, groups.OnUpgrade);
            server.Register(GameMsgType.MSG_C2S_DanceGroupGetRecords, groups.OnGetRecords);
            server.Register(GameMsgType.MSG_C2S_OpenDanceGroupActivity, groups.OnOpenActivity);
            server.Register(GameMsgType.MSG_C2S_DanceGroupActivityStarGetInfo, groups.OnStarInfo);
            server.Register(GameMsgType.MSG_C2S_DanceGroupActivityStarAddPower, groups.OnStarAddPower);
            server.Register(GameMsgType.MSG_C2S_DanceGroupActivityStarOpenPacket, groups.OnStarOpenPacket);
            server.Register(GameMsgType.MSG_C2S_DanceGroupShopGetInfo, groups.OnShopGetInfo);
            server.Register(GameMsgType.MSG_C2S_DanceGroupShopExchange, groups.OnShopExchange);
            return groups;
        }

        /// <summary>
        /// What a role online hears of its group's activities as it joins the group; null: nothing.
        /// </summary>
        public Action<Session, Group> Joined;

        /// <summary>
        /// What the activities do as a member leaves the group (true: kicked out), after it left.
        /// </summary>
        public Action<Group, Role, bool> Left;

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

        private Group Find(uint groupID)
        {
            return m_Groups.Find(g => g.m_nGroupID == groupID);
        }

        private static uint Now
        {
            get { return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
        }

        /// <summary>
        /// The seconds since a time (a time of 0 is long ago), as the client counts its dissolve times.
        /// </summary>
        private static uint Since(uint time)
        {
            return time == 0 ? uint.MaxValue : Now - time;
        }

        /// <summary>
        /// Sends the message to each member online.
        /// </summary>
        public void SendToMembers(Group group, GameMsgBase msg)
        {
            m_Server.SendToRoles(group.m_Members.ConvertAll(m => m.m_Role.m_nRoleID), 0, msg);
        }

        #region writers (in the order the client's doDecode reads)

        private void PutSummary(NetWriteBuffer w, Group group, Role asker)
        {
            w.PutUInt(group.m_nGroupID);
            w.PutString(group.m_strName);
            w.PutUInt(group.Leader.m_Role.m_nRoleID);
            w.PutString(group.Leader.m_Role.m_strName);
            w.PutUShort(group.m_nLevel);
            w.PutUShort(group.m_nBadge);
            w.PutUInt(0);
            w.PutString(group.m_strProfile);
            w.PutUInt(group.m_nCreateTime);
            w.PutBool(true);
            w.PutBool(asker != null && group.m_Applicants.Exists(a => a.m_Role == asker));
            w.PutUShort((ushort)group.m_Members.Count);
            w.PutUShort(MaxMemberCount);
            w.PutBool(false);
            w.PutUShort(0);
            w.PutUShort(group.m_nEffect);
        }

        /// <summary>
        /// MyDanceGroupInfo.doDecodeAll (with the profile and announcement) or doDecodeData.
        /// </summary>
        private static void PutGroup(NetWriteBuffer w, Group group, bool withTexts)
        {
            Member leader = group.Leader;
            w.PutUInt(group.m_nGroupID);
            w.PutString(group.m_strName);
            w.PutUInt(leader.m_Role.m_nRoleID);
            w.PutString(leader.m_Role.m_strName);
            w.PutUShort(group.m_nLevel);
            w.PutUShort(group.m_nColor);
            w.PutUShort(group.m_nBadge);
            w.PutUShort(group.m_nEffect);
            foreach (uint res in group.m_Res)
            {
                w.PutUInt(res);
            }
            for (int i = 0; i < group.m_Res.Length; i++)
            {
                w.PutUInt(group.UpgradeCost);
            }
            w.PutUInt(0);
            if (withTexts)
            {
                w.PutString(group.m_strProfile);
                w.PutString(group.m_strAnnouncement);
            }
            w.PutUInt(group.m_nCreateTime);
            w.PutBool(true);
            w.PutUInt(Since(group.m_nDismissTime));
            w.PutUInt(Since(group.m_nCancelDismissTime));
            foreach (string title in group.m_TitleNames)
            {
                w.PutString(title);
            }
            w.PutUInt(MaxMemberCount);
            w.PutInt(group.m_nCeremonyCount);
            w.PutUInt(0);
        }

        private void PutMember(NetWriteBuffer w, Member member)
        {
            w.PutByte((byte)member.m_Position);
            w.PutUInt(member.m_Role.m_nRoleID);
            w.PutString(member.m_Role.m_strName);
            w.PutByte(member.m_Role.m_nSex);
            w.PutUShort(1);
            w.PutByte((byte)(m_Server.SessionOfRole(member.m_Role.m_nRoleID) != null ? DanceGroupMemberState.OnLine : DanceGroupMemberState.OffLine));
            w.PutUInt(member.m_nContribution);
            w.PutUInt(member.m_nTotalContribution);
            w.PutUInt(0);
            w.PutBool(false);
            w.PutUShort(0);
            w.PutByte((byte)DanceGroupMemberType.GuestType);
        }

        private static void PutApplicant(NetWriteBuffer w, Applicant applicant)
        {
            w.PutUInt(applicant.m_Role.m_nRoleID);
            w.PutString(applicant.m_Role.m_strName);
            w.PutByte(applicant.m_Role.m_nSex);
            w.PutUShort(1);
            w.PutUInt(ApplicationSeconds - Math.Min(ApplicationSeconds, Now - applicant.m_nTime));
            w.PutBool(false);
            w.PutUShort(0);
        }

        /// <summary>
        /// The group (MyDanceGroupInfo.doDecodeAll), its applications, its members, the fire star
        /// activity's base info.
        /// </summary>
        private void PutGroupAll(NetWriteBuffer w, Group group)
        {
            PutGroup(w, group, true);
            w.PutUShort((ushort)group.m_Applicants.Count);
            foreach (Applicant applicant in group.m_Applicants)
            {
                PutApplicant(w, applicant);
            }
            w.PutUShort((ushort)group.m_Members.Count);
            foreach (Member member in group.m_Members)
            {
                PutMember(w, member);
            }
            w.PutUShort(StarDay);
            w.PutUShort(group.m_nStarLevel);
            w.PutUInt(group.m_nStarPower);
        }

        private void WriteDanceGroupInfo(Account account, NetWriteBuffer w)
        {
            WriteDanceGroupInfo(account.m_Role, 0, w);
        }

        private void WriteDanceGroupInfo(Role role, ushort clickPlace, NetWriteBuffer w)
        {
            Group group = GroupOfRole(role.m_nRoleID);
            w.PutUInt(group != null ? group.m_nGroupID : 0);
            w.PutBool(group != null);
            w.PutUShort(clickPlace);
            w.PutBool(group != null);
            if (group != null)
            {
                PutGroupAll(w, group);
            }
        }

        public void SendGroupData(Group group)
        {
            SendToMembers(group, new GameServer.BodyOut(GameMsgType.MSG_S2C_UpdateDanceGroupBaseInfo, w => PutGroup(w, group, false)));
        }

        private void SendMemberUpdate(Group group, Member member)
        {
            SendToMembers(group, new GameServer.BodyOut(GameMsgType.MSG_S2C_UpdateDanceGroupMember, w => PutMember(w, member)));
        }

        private static void PutRecord(NetWriteBuffer w, DanceGroupRecordInfo record)
        {
            w.PutUInt(record.m_nGroupId);
            w.PutUInt(record.m_nRoleId);
            w.PutString(record.m_strContent);
            w.PutUInt(record.m_nRecordTime);
            w.PutUShort((ushort)(1 + (Now / 86400 - record.m_nRecordTime / 86400)));
        }

        /// <summary>
        /// Keeps a record of the group and tells the members online; the client keys a day's records
        /// by their time, so each record of a group has a second of its own.
        /// </summary>
        private void AddRecord(Group group, Role role, string format, params object[] args)
        {
            uint time = Now;
            if (group.m_Records.Count > 0)
            {
                time = Math.Max(time, group.m_Records[group.m_Records.Count - 1].m_nRecordTime + 1);
            }
            DanceGroupRecordInfo record = new DanceGroupRecordInfo() { m_nGroupId = group.m_nGroupID, m_nRoleId = role.m_nRoleID, m_strContent = string.Format(format, args), m_nRecordTime = time };
            group.m_Records.Add(record);
            SendToMembers(group, new GameServer.BodyOut(GameMsgType.MSG_S2C_DanceGroupAddRecordsNotify, w => PutRecord(w, record)));
        }

        #endregion

        #region the hall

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
            List<Group> page = Page(m_Groups, (int)Math.Max(1u, req.m_nBeginIndex) - 1, req.m_nCount);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SendDanceGroupInfoList, w =>
            {
                w.PutUInt(req.m_nBeginIndex);
                w.PutUShort((ushort)page.Count);
                w.PutUInt((uint)m_Groups.Count);
                w.PutUShort((ushort)page.Count);
                foreach (Group group in page)
                {
                    PutSummary(w, group, session.Role);
                }
            }));
        }

        private static List<Group> Page(List<Group> groups, int first, int count)
        {
            List<Group> page = new List<Group>();
            for (int i = first; i < groups.Count && page.Count < count; i++)
            {
                page.Add(groups[i]);
            }
            return page;
        }

        /// <summary>
        /// The groups whose name holds the searched text, a page of them: begin counts from 0.
        /// </summary>
        private void OnGetByName(Session session, GameMsgType msgType, byte[] body)
        {
            GetByNameIn req = m_Server.Read<GetByNameIn>(session, body);
            if (req == null)
            {
                return;
            }
            List<Group> found = m_Groups.FindAll(g => g.m_strName.IndexOf(req.m_nGroupName, StringComparison.OrdinalIgnoreCase) >= 0);
            List<Group> page = Page(found, (int)req.m_nBeginIndex, req.m_nCount);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetDanceGroupInfoByNameResult, w =>
            {
                w.PutUInt((uint)found.Count);
                w.PutString(req.m_nGroupName);
                w.PutUShort((ushort)page.Count);
                foreach (Group group in page)
                {
                    PutSummary(w, group, session.Role);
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
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SendSimpleDanceGroupInfo, w => PutSummary(w, group, session.Role)));
        }

        /// <summary>
        /// A role without a group founds one under a name no group has, with a card from its bag:
        /// the card is taken (its bag place is sent again), then the client gets its entry into
        /// the group, the group and the result.
        /// </summary>
        private void OnCreate(Session session, GameMsgType msgType, byte[] body)
        {
            CreateIn req = m_Server.Read<CreateIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            string name = req.m_strGroupName.Trim();
            bool refused = name.Length == 0 || m_GroupOfRole.ContainsKey(role.m_nRoleID) || m_Groups.Exists(g => g.m_strName == name);
            if (refused || !TakeItems(session, role, DanceGroupCard, 1))
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_CreateDanceGroupResult, w => { w.PutUShort(ResultRefused); w.PutUInt(0); }));
                return;
            }

            Group group = new Group() { m_nGroupID = ++m_nNextGroupID, m_strName = name, m_strProfile = req.m_GroupIntro, m_nBadge = req.m_nGroupLogo, m_nCreateTime = Now };
            m_Groups.Add(group);
            Join(group, role, PositionLev.Leader);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_CreateDanceGroupResult, w => { w.PutUShort(ResultOK); w.PutUInt(0); }));
        }

        /// <summary>
        /// Takes count of an item from the role's bag (its places are sent again); false when the
        /// bag holds fewer.
        /// </summary>
        public bool TakeItems(Session session, Role role, uint itemType, uint count)
        {
            SortedDictionary<uint, ItemAnswers.ServerItem> items = m_Items.GetItems(role);
            uint held = 0;
            foreach (ItemAnswers.ServerItem item in items.Values)
            {
                held += item.m_Info.m_nType == itemType ? item.m_nCount : 0u;
            }
            if (held < count)
            {
                return false;
            }
            foreach (uint key in new List<uint>(items.Keys))
            {
                ItemAnswers.ServerItem item = items[key];
                if (count == 0 || item.m_Info.m_nType != itemType)
                {
                    continue;
                }
                ushort taken = (ushort)Math.Min(count, item.m_nCount);
                item.m_nCount -= taken;
                count -= taken;
                if (item.m_nCount == 0)
                {
                    items.Remove(key);
                }
                m_Items.SendPlace(session, (ushort)(key >> 16), (ushort)(key & 0xFFFF));
            }
            return true;
        }

        private void OnRequestMyGroup(Session session, GameMsgType msgType, byte[] body)
        {
            RequestMyGroupIn req = m_Server.Read<RequestMyGroupIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_DanceGroupInfo, w => WriteDanceGroupInfo(role, req.m_ClickPlace, w)));
        }

        #endregion

        #region joining

        /// <summary>
        /// The role becomes a member: its applications end, it gets its entry and the group, the
        /// others the new member.
        /// </summary>
        private void Join(Group group, Role role, PositionLev position)
        {
            foreach (Group other in m_Groups)
            {
                RemoveApplicant(other, role.m_nRoleID);
            }
            Member member = new Member() { m_Role = role, m_Position = position };
            group.m_Members.Add(member);
            if (position != PositionLev.Leader)
            {
                group.m_Newcomers.Add(role.m_nRoleID);
            }
            m_GroupOfRole[role.m_nRoleID] = group;
            foreach (Member other in group.m_Members)
            {
                Session session = m_Server.SessionOfRole(other.m_Role.m_nRoleID);
                if (session == null)
                {
                    continue;
                }
                if (other == member)
                {
                    session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_EnterDanceGroupSuccess, w => w.PutUInt(group.m_nGroupID)));
                    session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_SendDanceGroupInfo, w => PutGroupAll(w, group)));
                    if (Joined != null)
                    {
                        Joined(session, group);
                    }
                }
                else
                {
                    session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_AddDanceGroupMember, w => PutMember(w, member)));
                }
            }
            AddRecord(group, role, JoinRecord, role.m_strName);
        }

        /// <summary>
        /// The member leaves the group: the others hear it gone, the group's last member takes the
        /// group with it.
        /// </summary>
        private void Leave(Group group, Member member, bool kicked)
        {
            group.m_Members.Remove(member);
            group.m_Newcomers.Remove(member.m_Role.m_nRoleID);
            m_GroupOfRole.Remove(member.m_Role.m_nRoleID);
            if (Left != null)
            {
                Left(group, member.m_Role, kicked);
            }
            if (group.m_Members.Count == 0)
            {
                m_Groups.Remove(group);
                return;
            }
            SendToMembers(group, new GameServer.BodyOut(GameMsgType.MSG_S2C_RemoveDanceGroupMember, w => { w.PutUShort(1); w.PutUInt(member.m_Role.m_nRoleID); }));
            AddRecord(group, member.m_Role, LeaveRecord, member.m_Role.m_strName);
        }

        private bool RemoveApplicant(Group group, uint roleID)
        {
            if (group.m_Applicants.RemoveAll(a => a.m_Role.m_nRoleID == roleID) == 0)
            {
                return false;
            }
            SendToMembers(group, new GameServer.BodyOut(GameMsgType.MSG_S2C_NotifyRemoveRequestEnter, w => w.PutUInt(roleID)));
            return true;
        }

        private void OnRequestEnter(Session session, GameMsgType msgType, byte[] body)
        {
            GroupIDIn req = m_Server.Read<GroupIDIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            Group group = Find(req.m_nGroupID);
            ushort result = ResultOK;
            if (group == null)
            {
                result = ResultNotFound;
            }
            else if (m_GroupOfRole.ContainsKey(role.m_nRoleID))
            {
                result = ResultHasGroup;
            }
            else if (group.m_Members.Count >= MaxMemberCount)
            {
                result = ResultFull;
            }
            else if (group.m_Applicants.Exists(a => a.m_Role == role) || m_Groups.FindAll(g => g.m_Applicants.Exists(a => a.m_Role == role)).Count >= MaxApplications)
            {
                result = ResultRefused;
            }
            if (result == ResultOK)
            {
                Applicant applicant = new Applicant() { m_Role = role, m_nTime = Now };
                group.m_Applicants.Add(applicant);
                SendToMembers(group, new GameServer.BodyOut(GameMsgType.MSG_S2C_NotifyRequestEnterDanceGroup, w => PutApplicant(w, applicant)));
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestEnterDanceGroupResult, w => { w.PutUShort(result); w.PutFloat(0); }));
        }

        private void OnCancelRequestEnter(Session session, GameMsgType msgType, byte[] body)
        {
            CancelIn req = m_Server.Read<CancelIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            Group group = Find(req.m_nGroupID);
            ushort result = group != null && RemoveApplicant(group, role.m_nRoleID) ? ResultOK : ResultNotFound;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_CancelRequestEnterDanceGroupResult, w => w.PutUShort(result)));
        }

        /// <summary>
        /// The replier's group and its member, when its position lets it answer applications
        /// (operator and above); null otherwise.
        /// </summary>
        private Member Manager(Session session, out Group group)
        {
            Role role = session.Role;
            group = role != null ? GroupOfRole(role.m_nRoleID) : null;
            Member member = group != null ? group.MemberOf(role.m_nRoleID) : null;
            return member != null && member.m_Position >= PositionLev.Operater ? member : null;
        }

        /// <summary>
        /// An application allowed: the applicant joins (when it has no group by now and there is
        /// room); refused: it is told so.
        /// </summary>
        private ushort Reply(Group group, uint roleID, bool allow)
        {
            Applicant applicant = group.m_Applicants.Find(a => a.m_Role.m_nRoleID == roleID);
            if (applicant == null)
            {
                return ResultNotFound;
            }
            RemoveApplicant(group, roleID);
            if (!allow)
            {
                m_Server.SendToRole(roleID, new GameServer.BodyOut(GameMsgType.MSG_S2C_DanceGroupBeRefuseRefresh, w => PutSummary(w, group, applicant.m_Role)));
                return ResultOK;
            }
            if (m_GroupOfRole.ContainsKey(roleID))
            {
                return ResultHasGroup;
            }
            if (group.m_Members.Count >= MaxMemberCount)
            {
                return ResultFull;
            }
            Join(group, applicant.m_Role, PositionLev.JuniorMem);
            return ResultOK;
        }

        private void OnReplyRequestEnter(Session session, GameMsgType msgType, byte[] body)
        {
            ReplyIn req = m_Server.Read<ReplyIn>(session, body);
            if (req == null)
            {
                return;
            }
            Group group;
            ushort result = Manager(session, out group) != null ? Reply(group, req.m_nRoleID, req.m_bAllow) : ResultNoRight;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ReplyRequestEnterDanceGroupResult, w => { w.PutUInt(req.m_nRoleID); w.PutUShort(result); }));
        }

        private void OnReplyRequestList(Session session, GameMsgType msgType, byte[] body)
        {
            ReplyListIn req = m_Server.Read<ReplyListIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            Group group;
            uint allowed = 0;
            ushort result = ResultNoRight;
            if (Manager(session, out group) != null)
            {
                result = ResultOK;
                foreach (uint roleID in req.m_nRoleIDList)
                {
                    if (Reply(group, roleID, req.m_bAllow) == ResultOK && req.m_bAllow)
                    {
                        allowed++;
                    }
                }
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ReplyRequestListEnterDanceGroupResult, w => { w.PutUInt(role.m_nRoleID); w.PutUInt(allowed); w.PutUShort(result); w.PutBool(req.m_bAllow); }));
        }

        /// <summary>
        /// A member invites a role in the world without a group; the invitee accepts with the group's id.
        /// </summary>
        private void OnInvite(Session session, GameMsgType msgType, byte[] body)
        {
            InviteIn req = m_Server.Read<InviteIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            Group group = GroupOfRole(role.m_nRoleID);
            Session invitee = m_Server.SessionOfRole(req.m_nInviteeRoleID);
            EInviteDanceGroupMemberResult result = EInviteDanceGroupMemberResult.EInviteDanceGroupMemberResult_Success;
            if (group == null)
            {
                result = EInviteDanceGroupMemberResult.EInviteDanceGroupMemberResult_NoInGroup;
            }
            else if (group.m_Members.Count >= MaxMemberCount)
            {
                result = EInviteDanceGroupMemberResult.EInviteDanceGroupMemberResult_MaxCount;
            }
            else if (invitee == null || invitee.Role.m_nLineID != role.m_nLineID)
            {
                result = EInviteDanceGroupMemberResult.EInviteDanceGroupMemberResult_NotInSameLine;
            }
            else if (m_GroupOfRole.ContainsKey(req.m_nInviteeRoleID))
            {
                result = EInviteDanceGroupMemberResult.EInviteDanceGroupMemberResult_InviteeHasGroup;
            }
            else
            {
                invitee.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_BeInvitedAsDanceGroupMember, w => { w.PutString(role.m_strName); w.PutUInt(group.m_nGroupID); w.PutString(group.m_strName); }));
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_InviteDanceGroupMemberResult, w => w.PutUShort((ushort)result)));
        }

        private void OnAcceptInvitation(Session session, GameMsgType msgType, byte[] body)
        {
            AcceptIn req = m_Server.Read<AcceptIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            Group group = Find(req.m_DanceGroupId);
            EAcceptDanceGroupMemberResult result = EAcceptDanceGroupMemberResult.EAcceptDanceGroupMemberResult_Success;
            if (group == null)
            {
                result = EAcceptDanceGroupMemberResult.EAcceptDanceGroupMemberResult_GroupNotExist;
            }
            else if (group.m_Members.Count >= MaxMemberCount)
            {
                result = EAcceptDanceGroupMemberResult.EAcceptDanceGroupMemberResult_MaxCount;
            }
            else if (m_GroupOfRole.ContainsKey(role.m_nRoleID))
            {
                result = EAcceptDanceGroupMemberResult.EAcceptDanceGroupMemberResult_HasGroup;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_AcceptDanceGroupMemberInvitationResult, w => w.PutUShort((ushort)result)));
            if (result == EAcceptDanceGroupMemberResult.EAcceptDanceGroupMemberResult_Success)
            {
                Join(group, role, PositionLev.JuniorMem);
            }
        }

        #endregion

        #region members and their management

        /// <summary>
        /// A member leaves; the leader leaves only as the group's last member (else it hands the
        /// group on first).
        /// </summary>
        private void OnExit(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (m_Server.Read<GameMsg_C2S_ExitDanceGroup>(session, body) == null || role == null)
            {
                return;
            }
            Group group = GroupOfRole(role.m_nRoleID);
            Member member = group != null ? group.MemberOf(role.m_nRoleID) : null;
            ushort result = member == null ? ResultNotFound : member.m_Position == PositionLev.Leader && group.m_Members.Count > 1 ? ResultRefused : ResultOK;
            if (result == ResultOK)
            {
                Leave(group, member, false);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ExitDanceGroupResult, w => w.PutUShort(result)));
        }

        /// <summary>
        /// Members of a lower position than the kicker's leave the group and are told they were kicked.
        /// </summary>
        private void OnKickOut(Session session, GameMsgType msgType, byte[] body)
        {
            KickOutIn req = m_Server.Read<KickOutIn>(session, body);
            if (req == null)
            {
                return;
            }
            Group group;
            Member kicker = Manager(session, out group);
            ushort result = kicker == null ? ResultNoRight : ResultOK;
            foreach (uint roleID in req.m_nListRoleID)
            {
                Member member = kicker != null ? group.MemberOf(roleID) : null;
                if (member == null || member.m_Position >= kicker.m_Position)
                {
                    result = result == ResultOK ? ResultRefused : result;
                    continue;
                }
                Leave(group, member, true);
                m_Server.SendToRole(roleID, new GameServer.BodyOut(GameMsgType.MSG_S2C_KickedOutDanceGroup, w => { }));
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_KickOutDanceGroupMemberResult, w => w.PutUShort(result)));
        }

        /// <summary>
        /// The leader hands the group to a member; it becomes a junior member itself.
        /// </summary>
        private void OnChangeLeader(Session session, GameMsgType msgType, byte[] body)
        {
            ChangeLeaderIn req = m_Server.Read<ChangeLeaderIn>(session, body);
            if (req == null)
            {
                return;
            }
            Group group;
            Member leader = Manager(session, out group);
            Member next = leader != null && leader.m_Position == PositionLev.Leader ? group.MemberOf(req.m_nNewLeaderID) : null;
            ushort result = next == null || next == leader ? ResultRefused : ResultOK;
            if (result == ResultOK)
            {
                leader.m_Position = PositionLev.JuniorMem;
                next.m_Position = PositionLev.Leader;
                SendGroupData(group);
                SendMemberUpdate(group, leader);
                SendMemberUpdate(group, next);
                AddRecord(group, next.m_Role, LeaderRecord, next.m_Role.m_strName);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ChangeDanceGroupLeaderResult, w => w.PutUShort(result)));
        }

        /// <summary>
        /// A member of a lower position gets another position below the changer's own.
        /// </summary>
        private void OnChangePosition(Session session, GameMsgType msgType, byte[] body)
        {
            ChangePositionIn req = m_Server.Read<ChangePositionIn>(session, body);
            if (req == null)
            {
                return;
            }
            Group group;
            Member changer = Manager(session, out group);
            Member member = changer != null ? group.MemberOf(req.m_nTargetRoleID) : null;
            ushort result = member == null || member.m_Position >= changer.m_Position || req.m_nNewTitle >= (uint)changer.m_Position ? ResultNoRight : ResultOK;
            if (result == ResultOK)
            {
                member.m_Position = (PositionLev)req.m_nNewTitle;
                SendMemberUpdate(group, member);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ChangeDanceGroupTitleResult, w => w.PutUShort(result)));
        }

        /// <summary>
        /// The leader's group and its member; null when the role leads no group.
        /// </summary>
        public Group LeadersGroup(Session session)
        {
            Group group;
            Member member = Manager(session, out group);
            return member != null && member.m_Position == PositionLev.Leader ? group : null;
        }

        /// <summary>
        /// The leader asks the group to be dissolved (the client counts the week it waits from then)
        /// or calls that off.
        /// </summary>
        private void OnDismiss(Session session, GameMsgType msgType, byte[] body)
        {
            if (m_Server.Read<GameMsg_C2S_DismissDanceGroup>(session, body) == null)
            {
                return;
            }
            Group group = LeadersGroup(session);
            ushort result = group == null ? ResultNoRight : group.m_nDismissTime > group.m_nCancelDismissTime ? ResultRefused : ResultOK;
            if (result == ResultOK)
            {
                group.m_nDismissTime = Now;
                // The client tells which came last by the whole seconds since each: one in the same
                // second as the other puts that other a second earlier.
                group.m_nCancelDismissTime = Math.Min(group.m_nCancelDismissTime, Now - 1);
                SendGroupData(group);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_DismissDanceGroupResult, w => w.PutUShort(result)));
        }

        private void OnCancelDismiss(Session session, GameMsgType msgType, byte[] body)
        {
            if (m_Server.Read<GameMsg_C2S_CancelDismissDanceGroup>(session, body) == null)
            {
                return;
            }
            Group group = LeadersGroup(session);
            ushort result = group == null ? ResultNoRight : group.m_nDismissTime <= group.m_nCancelDismissTime ? ResultRefused : ResultOK;
            if (result == ResultOK)
            {
                group.m_nCancelDismissTime = Now;
                group.m_nDismissTime = Math.Min(group.m_nDismissTime, Now - 1);
                SendGroupData(group);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_CancelDismissDanceGroupResult, w => w.PutUShort(result)));
        }

        /// <summary>
        /// A change of the group by its leader: applied, the members get the group again, the
        /// leader the result.
        /// </summary>
        private void ChangeGroup(Session session, GameMsgType resultType, Action<Group> change)
        {
            Group group = LeadersGroup(session);
            if (group != null)
            {
                change(group);
                SendGroupData(group);
            }
            session.Send(new GameServer.BodyOut(resultType, w => w.PutUShort(group != null ? ResultOK : ResultNoRight)));
        }

        private void OnUpdateColor(Session session, GameMsgType msgType, byte[] body)
        {
            ColorIn req = m_Server.Read<ColorIn>(session, body);
            if (req != null)
            {
                ChangeGroup(session, GameMsgType.MSG_S2C_UpdateDanceGroupColorResult, g => g.m_nColor = req.m_nColor);
            }
        }

        private void OnUpdateBadge(Session session, GameMsgType msgType, byte[] body)
        {
            BadgeIn req = m_Server.Read<BadgeIn>(session, body);
            if (req != null)
            {
                ChangeGroup(session, GameMsgType.MSG_S2C_UpdateDanceGroupBadgeResult, g => g.m_nBadge = req.m_nBadge);
            }
        }

        /// <summary>
        /// A position's name (the position is a PositionLev).
        /// </summary>
        private void OnUpdateTitleName(Session session, GameMsgType msgType, byte[] body)
        {
            TitleNameIn req = m_Server.Read<TitleNameIn>(session, body);
            if (req != null && req.m_nTitle <= (ushort)PositionLev.Leader)
            {
                ChangeGroup(session, GameMsgType.MSG_S2C_UpdateDanceGroupTitleNameResult, g => g.m_TitleNames[(int)PositionLev.Leader - req.m_nTitle] = req.m_strTitleName);
            }
        }

        private void OnUpdateProfile(Session session, GameMsgType msgType, byte[] body)
        {
            ProfileIn req = m_Server.Read<ProfileIn>(session, body);
            if (req != null)
            {
                ChangeGroup(session, GameMsgType.MSG_S2C_UpdateDanceGroupProfileResult, g =>
                {
                    g.m_strProfile = req.m_strProfile;
                    SendToMembers(g, new GameServer.BodyOut(GameMsgType.MSG_S2C_UpdateDanceGroupProfile, w => w.PutString(g.m_strProfile)));
                });
            }
        }

        private void OnUpdateAnnouncement(Session session, GameMsgType msgType, byte[] body)
        {
            AnnouncementIn req = m_Server.Read<AnnouncementIn>(session, body);
            if (req != null)
            {
                ChangeGroup(session, GameMsgType.MSG_S2C_UpdateDanceGroupAnnouncementResult, g =>
                {
                    g.m_strAnnouncement = req.m_strAnnouncement;
                    SendToMembers(g, new GameServer.BodyOut(GameMsgType.MSG_S2C_UpdateDanceGroupAnnounce, w => w.PutString(g.m_strAnnouncement)));
                });
            }
        }

        /// <summary>
        /// A new name that no group has, from a member who may rename the group (operator and above).
        /// </summary>
        private void OnChangeName(Session session, GameMsgType msgType, byte[] body)
        {
            ChangeNameIn req = m_Server.Read<ChangeNameIn>(session, body);
            if (req == null)
            {
                return;
            }
            Group group;
            string name = req.m_strNewName.Trim();
            ushort result = Manager(session, out group) == null ? ResultNoRight : name.Length == 0 || m_Groups.Exists(g => g.m_strName == name) ? ResultRefused : ResultOK;
            if (result == ResultOK)
            {
                group.m_strName = name;
                SendGroupData(group);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestChangeDanceGroupNameResult, w => { w.PutUShort(result); w.PutString(name); w.PutUInt(0); }));
        }

        /// <summary>
        /// A member gives resource items (31012 to 31014) from its bag to the group; each counts
        /// to its contribution.
        /// </summary>
        private void OnContribute(Session session, GameMsgType msgType, byte[] body)
        {
            ContributeIn req = m_Server.Read<ContributeIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            Group group = GroupOfRole(role.m_nRoleID);
            uint[] counts = { req.m_nResACount, req.m_nResBCount, req.m_nResCCount };
            ushort result = group == null ? ResultNotFound : ResultOK;
            for (int i = 0; i < counts.Length && result == ResultOK; i++)
            {
                if (CountOf(role, ResourceA + (uint)i) < counts[i])
                {
                    result = ResultNoResource;
                }
            }
            if (result == ResultOK)
            {
                Member member = group.MemberOf(role.m_nRoleID);
                for (int i = 0; i < counts.Length; i++)
                {
                    TakeItems(session, role, ResourceA + (uint)i, counts[i]);
                    group.m_Res[i] += counts[i];
                    member.m_nContribution += counts[i];
                    member.m_nTotalContribution += counts[i];
                }
                SendGroupData(group);
                SendMemberUpdate(group, member);
                AddRecord(group, role, ContributeRecord, role.m_strName, counts[0] + counts[1] + counts[2]);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestContributeResult, w => w.PutUShort(result)));
        }

        private uint CountOf(Role role, uint itemType)
        {
            uint count = 0;
            foreach (ItemAnswers.ServerItem item in m_Items.GetItems(role).Values)
            {
                count += item.m_Info.m_nType == itemType ? item.m_nCount : 0u;
            }
            return count;
        }

        /// <summary>
        /// The leader raises the group a level with the resources the level asks of each kind.
        /// </summary>
        private void OnUpgrade(Session session, GameMsgType msgType, byte[] body)
        {
            if (m_Server.Read<GameMsg_C2S_RequestUpgradeGroup>(session, body) == null)
            {
                return;
            }
            Group group = LeadersGroup(session);
            ushort result = group == null ? ResultNoRight : Array.Exists(group.m_Res, r => r < group.UpgradeCost) ? ResultNoResource : ResultOK;
            if (result == ResultOK)
            {
                for (int i = 0; i < group.m_Res.Length; i++)
                {
                    group.m_Res[i] -= group.UpgradeCost;
                }
                group.m_nLevel++;
                SendGroupData(group);
                AddRecord(group, session.Role, UpgradeRecord, group.m_nLevel);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestUpgradeGroupResult, w =>
            {
                w.PutUShort(result);
                w.PutUShort(group != null ? group.m_nLevel : (ushort)0);
                for (int i = 0; i < 3; i++)
                {
                    w.PutUInt(group != null ? group.UpgradeCost : 0);
                }
            }));
        }

        /// <summary>
        /// The group's records of today and the two days before.
        /// </summary>
        private void OnGetRecords(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (m_Server.Read<GameMsg_C2S_DanceGroupGetRecords>(session, body) == null || role == null)
            {
                return;
            }
            Group group = GroupOfRole(role.m_nRoleID);
            List<DanceGroupRecordInfo> records = group != null ? group.m_Records.FindAll(r => Now / 86400 - r.m_nRecordTime / 86400 < 3) : new List<DanceGroupRecordInfo>();
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_DanceGroupGetRecrodsResult, w =>
            {
                w.PutUShort(group != null ? ResultOK : ResultNotFound);
                w.PutUShort((ushort)records.Count);
                foreach (DanceGroupRecordInfo record in records)
                {
                    PutRecord(w, record);
                }
            }));
        }

        #endregion


        #region the activities and the shop

        /// <summary>The activities a member opens from the group's page: the fire star, big mama and the fairy.</summary>
        public static readonly DanceGroupActivityType[] Activities = { DanceGroupActivityType.Fire, DanceGroupActivityType.BigMama, DanceGroupActivityType.Fairy };

        private void OnOpenActivity(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (m_Server.Read<GameMsg_C2S_OpenDanceGroupActivity>(session, body) == null || role == null || GroupOfRole(role.m_nRoleID) == null)
            {
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_OpenDanceGroupActivity, w =>
            {
                w.PutUShort((ushort)Activities.Length);
                foreach (DanceGroupActivityType type in Activities)
                {
                    w.PutByte((byte)type);
                    w.PutString(string.Empty);
                    w.PutString(string.Empty);
                }
            }));
            // The client waits on the fire star's info after opening the list.
            SendStarInfo(session);
        }

        private void OnShopGetInfo(Session session, GameMsgType msgType, byte[] body)
        {
            if (m_Server.Read<GameMsg_C2S_DanceGroupShopGetInfo>(session, body) == null)
            {
                return;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_DanceGroupShopGetInfoResult, w =>
            {
                w.PutByte((byte)ResultOK);
                w.PutUShort((ushort)Shop.Length);
                foreach (ShopGood good in Shop)
                {
                    w.PutUInt(good.m_nIndex);
                    w.PutUInt(good.m_nItemType);
                    w.PutUShort(1);
                    w.PutInt(-1);
                    w.PutUShort(0);
                    w.PutByte(ShopMoneyGold);
                    w.PutUInt(good.m_nGold);
                    w.PutUInt(good.m_nContribution);
                }
            }));
        }

        /// <summary>
        /// A member buys a good with the role's gold and its contribution to the group.
        /// </summary>
        private void OnShopExchange(Session session, GameMsgType msgType, byte[] body)
        {
            ShopExchangeIn req = m_Server.Read<ShopExchangeIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            Group group = GroupOfRole(role.m_nRoleID);
            ShopGood good = Array.Find(Shop, g => g.m_nIndex == req.m_nIndex);
            Member member = group != null ? group.MemberOf(role.m_nRoleID) : null;
            ushort result = member == null || good == null ? ResultNotFound : member.m_nContribution < good.m_nContribution || m_Mall.GetMoney(role) < good.m_nGold ? ResultNoResource : ResultOK;
            if (result == ResultOK)
            {
                m_Mall.Pay(session, (int)good.m_nGold);
                member.m_nContribution -= good.m_nContribution;
                GiveItem(session, good.m_nItemType, 1);
                SendMemberUpdate(group, member);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_DanceGroupShopExchangeResult, w => { w.PutByte((byte)result); w.PutUInt(req.m_nIndex); }));
        }

        /// <summary>
        /// Puts count of an item of the table into the role's bag and sends its place.
        /// </summary>
        public void GiveItem(Session session, uint itemType, ushort count)
        {
            PrideLor.Client.Data.Item.CItemInfo info = m_Items.GetInfo(itemType);
            if (info != null)
            {
                ushort index = m_Items.AddItem(session.Role, info, count);
                m_Items.SendPlace(session, (ushort)PrideLor.Client.Network.Item.CItemBase.GetColumn(info), index);
            }
        }

        #endregion


        #region the activities' matches

        public GameServer Server
        {
            get { return m_Server; }
        }

        public MallAnswers Mall
        {
            get { return m_Mall; }
        }

        /// <summary>
        /// A match of an activity for the role alone, of the mode's stage (StreamingAssets/Stage, as
        /// the rooms' matches): its round marks and beats are counted as the rooms count them, and
        /// at its end the activity gets them.
        /// </summary>
        public RoomAnswers.ServerRoom StartMatch(Session session, SongMode mode, Action<Session, RoomAnswers.ServerRoom> onEnd)
        {
            Role role = session.Role;
            RoomAnswers.ServerRoom room = new RoomAnswers.ServerRoom();
            room.m_Info.m_nScene = MatchScene;
            room.m_Info.m_nMusic = MatchMusic;
            room.m_Info.m_nMode = (byte)mode;
            room.m_Info.m_nLevel = (byte)SongLevel.Easy;
            room.m_Players[session] = new RoomPlayerInfo() { m_nRoleID = role.m_nRoleID, m_strRoleName = role.m_strName, m_bIsBoy = role.m_nSex != (byte)Sex_Type.Female, m_nRoleType = (byte)RoleRoomType.Dancer, m_bIsHost = true };
            m_Matches[session] = new KeyValuePair<RoomAnswers.ServerRoom, Action<Session, RoomAnswers.ServerRoom>>(room, onEnd);
            return room;
        }

        public byte[] StageOf(SongMode mode)
        {
            string path = Path.Combine(Path.Combine(m_Rooms.DataFolder, "Stage"), mode.ToString() + ".txt");
            return File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
        }

        /// <summary>
        /// The room's results of the match (place, grade and mark of the role's position).
        /// </summary>
        public GameMsg_S2C_EndRoomSuc Results(RoomAnswers.ServerRoom room)
        {
            return m_Rooms.Results(room);
        }

        /// <summary>
        /// The room of an activity's match of the role against a boss (after the answer's result):
        /// its key, stage, type, scene, music and mode, the role and the boss as its dancers.
        /// </summary>
        public static void PutBossMatch(NetWriteBuffer w, string key, byte[] stage, CreateRoomType type, SongMode mode, Role role, uint bossID)
        {
            w.PutString(key);
            w.PutFixLenBytes(stage);
            w.PutByte((byte)type);
            w.PutByte(MatchScene);
            w.PutShort(MatchMusic);
            w.PutByte((byte)mode);
            w.PutByte((byte)SongLevel.Easy);
            w.PutByte((byte)RoleRoomType.Dancer);
            w.PutByte((byte)RoomDanceMode.SINGLE);
            w.PutBool(true);
            w.PutUShort(2);
            PutDancer(w, role.m_nRoleID, role.m_strName, role.m_nSex != (byte)Sex_Type.Female, 0, false);
            PutDancer(w, bossID, string.Empty, false, 1, true);
        }

        /// <summary>
        /// A dancer of a match's room info (RoomPlayerInfo.doDecode_Challenge's layout).
        /// </summary>
        public static void PutDancer(NetWriteBuffer w, uint roleID, string name, bool boy, byte pos, bool boss)
        {
            w.PutUInt(roleID);
            w.PutString(name);
            w.PutBool(boy);
            w.PutByte(pos);
            w.PutBool(false);
            w.PutUShort(0);
            w.PutBool(boss);
        }

        /// <summary>
        /// The round marks and the end of a match of the rooms' requests that no room took.
        /// </summary>
        private void OnMatchRequest(Session session, GameMsgType msgType, byte[] body)
        {
            KeyValuePair<RoomAnswers.ServerRoom, Action<Session, RoomAnswers.ServerRoom>> match;
            if (!m_Matches.TryGetValue(session, out match))
            {
                return;
            }
            RoomAnswers.ServerRoom room = match.Key;
            if (msgType == GameMsgType.MSG_C2S_EndRoom)
            {
                m_Matches.Remove(session);
                match.Value(session, room);
                return;
            }
            GameMsg_C2S_ReportRoundMark req = new GameMsg_C2S_ReportRoundMark();
            if (!req.Decode(body))
            {
                return;
            }
            uint mark;
            room.m_Marks.TryGetValue(session, out mark);
            room.m_Marks[session] = mark + req.m_nMark;
            int[] ranks;
            if (!room.m_Ranks.TryGetValue(session, out ranks))
            {
                ranks = room.m_Ranks[session] = new int[(int)BeatResultRank.Max];
            }
            foreach (byte rank in req.m_lstRoundRank)
            {
                if (rank >= (byte)BeatResultRank.Miss && rank <= (byte)BeatResultRank.Perfect)
                {
                    ranks[rank]++;
                }
            }
        }

        /// <summary>
        /// A reward (RewardItemAndMoney's layout): the items, given into the role's bag, and no money.
        /// </summary>
        public void PutReward(NetWriteBuffer w, Session session, uint[] items)
        {
            w.PutUShort((ushort)items.Length);
            foreach (uint item in items)
            {
                w.PutUInt(item);
                w.PutUShort(1);
                w.PutInt(-1);
            }
            w.PutInt(0);
            w.PutInt(0);
            w.PutByte(0);
        }

        public void GiveItems(Session session, uint[] items)
        {
            foreach (uint item in items)
            {
                GiveItem(session, item, 1);
            }
        }

        /// <summary>
        /// A member earns contribution (an activity's reward).
        /// </summary>
        public void AddContribution(Role role, uint count)
        {
            Group group = GroupOfRole(role.m_nRoleID);
            Member member = group != null ? group.MemberOf(role.m_nRoleID) : null;
            if (member != null)
            {
                member.m_nContribution += count;
                member.m_nTotalContribution += count;
                SendMemberUpdate(group, member);
            }
        }

        #endregion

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

        public class GetByNameIn : GameMsg_C2S_GetDanceGroupInfoByName
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nBeginIndex = DataIn.GetUInt();
                m_nCount = DataIn.GetUShort();
                m_nGroupName = DataIn.GetPerfixString();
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

        public class GroupIDIn : GameMsg_C2S_RequestEnterDanceGroup
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nGroupID = DataIn.GetUInt();
                return true;
            }
        }

        public class CancelIn : GameMsg_C2S_CancelRequestEnterDanceGroup
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nGroupID = DataIn.GetUInt();
                return true;
            }
        }

        public class ReplyIn : GameMsg_C2S_ReplyRequestEnterDanceGroup
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nRoleID = DataIn.GetUInt();
                m_bAllow = DataIn.GetBool();
                return true;
            }
        }

        public class ReplyListIn : GameMsg_C2S_ReplyRequestListEnterDanceGroup
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nRoleIDList = new List<uint>();
                for (int i = DataIn.GetUShort(); i > 0; i--)
                {
                    m_nRoleIDList.Add(DataIn.GetUInt());
                }
                m_bAllow = DataIn.GetBool();
                return true;
            }
        }

        public class InviteIn : GameMsg_C2S_InviteDanceGroupMember
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nInviteeRoleID = DataIn.GetUInt();
                return true;
            }
        }

        public class AcceptIn : GameMsg_C2S_AcceptDanceGroupMemberInvitation
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_DanceGroupId = DataIn.GetUInt();
                m_InviterName = DataIn.GetPerfixString();
                return true;
            }
        }

        public class KickOutIn : GameMsg_C2S_KickOutDanceGroupMember
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nListRoleID = new List<uint>();
                for (int i = DataIn.GetUShort(); i > 0; i--)
                {
                    m_nListRoleID.Add(DataIn.GetUInt());
                }
                return true;
            }
        }

        public class ChangeLeaderIn : GameMsg_C2S_ChangeDanceGroupLeader
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nNewLeaderID = DataIn.GetUInt();
                return true;
            }
        }

        public class ChangePositionIn : GameMsg_C2S_ChangeDanceGroupTitle
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nTargetRoleID = DataIn.GetUInt();
                m_nNewTitle = DataIn.GetUInt();
                return true;
            }
        }

        public class ColorIn : GameMsg_C2S_UpdateDanceGroupColor
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nColor = DataIn.GetUShort();
                return true;
            }
        }

        public class BadgeIn : GameMsg_C2S_UpdateDanceGroupBadge
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nBadge = DataIn.GetUShort();
                return true;
            }
        }

        public class TitleNameIn : GameMsg_C2S_UpdateDanceGroupTitleName
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nTitle = DataIn.GetUShort();
                m_strTitleName = DataIn.GetPerfixString();
                return true;
            }
        }

        public class ProfileIn : GameMsg_C2S_UpdateDanceGroupProfile
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_strProfile = DataIn.GetPerfixString();
                return true;
            }
        }

        public class AnnouncementIn : GameMsg_C2S_UpdateDanceGroupAnnouncement
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_strAnnouncement = DataIn.GetPerfixString();
                return true;
            }
        }

        public class ChangeNameIn : GameMsg_C2S_RequestChangeDanceGroupName
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_strNewName = DataIn.GetPerfixString();
                return true;
            }
        }

        public class ShopExchangeIn : GameMsg_C2S_DanceGroupShopExchange
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nIndex = DataIn.GetUInt();
                return true;
            }
        }

        public class ContributeIn : GameMsg_C2S_RequestContribute
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nResACount = DataIn.GetUInt();
                m_nResBCount = DataIn.GetUInt();
                m_nResCCount = DataIn.GetUInt();
                return true;
            }
        }

        #endregion
    }
}
