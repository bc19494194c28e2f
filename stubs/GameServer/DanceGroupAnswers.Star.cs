// Stand-in for the game server's fire star activity of the dance groups: the group's stars lit with the power its
// members add (free a few times a day, or for gold), and each lit star's packet opened by each member.
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;

namespace GameServer
{
    /// <summary>
    /// The fire star (DanceGroupActivityType.Fire): each group lights the Stars one after another.
    /// A member adds power to the group's current star NormalCount times a day for free and
    /// MoneyCount times for MoneyPrice gold; M coins come from real-money recharge only, which is
    /// never paid, so adding for them is refused. Each add earns the member the star's
    /// contribution of its way (free: low, gold: middle). Power reaching the star's progress
    /// lights it: the next star is the current one, with the power left over, and the members
    /// online hear it. Each member opens the packet of each lit star once, its items into the bag.
    /// </summary>
    public partial class DanceGroupAnswers
    {
        public class Star
        {
            public ushort m_nLevel;
            public ushort m_nProgress;
            /// <summary>The contribution an add earns: free, for gold, for M coins.</summary>
            public ushort m_nConLow;
            public ushort m_nConMid;
            public ushort m_nConHigh;
            public string m_strName;
            /// <summary>The items of the star's packet, one of each.</summary>
            public uint[] m_Packet;
        }

        public static readonly Star[] Stars =
        {
            new Star() { m_nLevel = 1, m_nProgress = 20, m_nConLow = 1, m_nConMid = 2, m_nConHigh = 3, m_strName = "Star 1", m_Packet = new uint[] { ResourceA } },
            new Star() { m_nLevel = 2, m_nProgress = 40, m_nConLow = 1, m_nConMid = 2, m_nConHigh = 3, m_strName = "Star 2", m_Packet = new uint[] { ResourceA + 1 } },
            new Star() { m_nLevel = 3, m_nProgress = 60, m_nConLow = 2, m_nConMid = 4, m_nConHigh = 6, m_strName = "Star 3", m_Packet = new uint[] { ResourceA + 2 } },
            new Star() { m_nLevel = 4, m_nProgress = 80, m_nConLow = 2, m_nConMid = 4, m_nConHigh = 6, m_strName = "Star 4", m_Packet = new uint[] { ResourceA, ResourceA + 1, ResourceA + 2 } },
            new Star() { m_nLevel = 5, m_nProgress = 100, m_nConLow = 3, m_nConMid = 6, m_nConHigh = 9, m_strName = "Star 5", m_Packet = new uint[] { 50001 } },
        };
        public const ushort NormalCount = 3;
        public const ushort NormalPower = 10;
        public const ushort MoneyCount = 2;
        public const ushort MoneyPower = 20;
        public const ushort MoneyPrice = 50;
        public const ushort MCoinCount = 1;
        public const ushort MCoinPrice = 10;
        public static readonly string StarRule = string.Format("Light the group's stars: add power {0} times a day for free and {1} times for {2} gold. Each member opens each lit star's packet once.", NormalCount, MoneyCount, MoneyPrice);
        // The client's results of adding power and opening a packet (its tips: DanceGroup_ActivityNumlimit,
        // DanceGroup_ActivityMaxStar, DanceGroup_ActivityOpenedPacket, DanceGroup_ActivityStar_NoEnoughMoney,
        // DanceGroup_ActivtyStar_NoEnoughMCoin).
        public const ushort StarNoCount = 4;
        public const ushort StarAllLit = 5;
        public const ushort StarOpened = 6;
        public const ushort StarNoMoney = 7;
        public const ushort StarNoMCoin = 8;

        /// <summary>A role's adds of the day (Now / 86400).</summary>
        public class StarAdds
        {
            public uint m_nDay;
            public ushort m_nNormal;
            public ushort m_nMoney;
        }

        private readonly Dictionary<uint, StarAdds> m_StarAdds = new Dictionary<uint, StarAdds>();

        /// <summary>The day the adds are counted in (the activity's packet day).</summary>
        private static ushort StarDay
        {
            get { return (ushort)(Now / 86400); }
        }

        private StarAdds AddsOf(uint roleID)
        {
            StarAdds adds;
            if (!m_StarAdds.TryGetValue(roleID, out adds) || adds.m_nDay != StarDay)
            {
                adds = m_StarAdds[roleID] = new StarAdds() { m_nDay = StarDay };
            }
            return adds;
        }

        /// <summary>
        /// The group's current star; null once all are lit.
        /// </summary>
        private static Star CurrentStar(Group group)
        {
            return Array.Find(Stars, s => s.m_nLevel == group.m_nStarLevel);
        }

        private static List<ushort> OpenedPackets(Group group, uint roleID)
        {
            List<ushort> opened;
            if (!group.m_OpenedPackets.TryGetValue(roleID, out opened))
            {
                opened = group.m_OpenedPackets[roleID] = new List<ushort>();
            }
            return opened;
        }

        private void OnStarInfo(Session session, GameMsgType msgType, byte[] body)
        {
            if (m_Server.Read<GameMsg_C2S_DanceGroupActivityStarGetInfo>(session, body) != null)
            {
                SendStarInfo(session);
            }
        }

        /// <summary>
        /// The fire star of the role's group (GameMsg_S2C_DanceGroupActivityStarGetInfoResult's
        /// layout): the current star and its power, the role's adds of the day and their limits and
        /// prices, the rule, the stars, their packets and those the role opened.
        /// </summary>
        private void SendStarInfo(Session session)
        {
            Role role = session.Role;
            Group group = role != null ? GroupOfRole(role.m_nRoleID) : null;
            if (group == null)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_DanceGroupActivityStarGetInfoResult, w => w.PutUShort(ResultNotFound)));
                return;
            }
            StarAdds adds = AddsOf(role.m_nRoleID);
            List<ushort> opened = OpenedPackets(group, role.m_nRoleID);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_DanceGroupActivityStarGetInfoResult, w =>
            {
                w.PutUShort(ResultOK);
                w.PutUShort(StarDay);
                w.PutUShort(group.m_nStarLevel);
                w.PutUInt(group.m_nStarPower);
                w.PutUShort(adds.m_nNormal);
                w.PutUShort(NormalCount);
                w.PutUShort(adds.m_nMoney);
                w.PutUShort(MoneyCount);
                w.PutUShort(MoneyPrice);
                w.PutUShort(0);
                w.PutUShort(MCoinCount);
                w.PutUShort(MCoinPrice);
                w.PutString(StarRule);
                w.PutUShort((ushort)Stars.Length);
                foreach (Star star in Stars)
                {
                    w.PutUShort(star.m_nLevel);
                    w.PutUShort(star.m_nProgress);
                    w.PutUShort(star.m_nConLow);
                    w.PutUShort(star.m_nConMid);
                    w.PutUShort(star.m_nConHigh);
                    w.PutString(star.m_strName);
                }
                w.PutUShort((ushort)Stars.Length);
                foreach (Star star in Stars)
                {
                    w.PutUShort(star.m_nLevel);
                    w.PutUShort((ushort)star.m_Packet.Length);
                    foreach (uint item in star.m_Packet)
                    {
                        w.PutUInt(item);
                        w.PutUShort(1);
                        w.PutInt(-1);
                    }
                }
                w.PutUShort((ushort)opened.Count);
                foreach (ushort level in opened)
                {
                    w.PutUShort(level);
                }
                w.PutUShort(0);
            }));
        }

        /// <summary>
        /// A member adds power to the group's current star, free or for gold (M coins: refused);
        /// power that reaches the star's progress lights it, and the members online hear it.
        /// </summary>
        private void OnStarAddPower(Session session, GameMsgType msgType, byte[] body)
        {
            StarAddPowerIn req = m_Server.Read<StarAddPowerIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            Group group = GroupOfRole(role.m_nRoleID);
            Star star = group != null ? CurrentStar(group) : null;
            StarAdds adds = AddsOf(role.m_nRoleID);
            ushort result = group == null ? ResultNotFound : star == null ? StarAllLit : ResultOK;
            if (result == ResultOK)
            {
                switch ((DanceGroupAddPowerType)req.m_nType)
                {
                    case DanceGroupAddPowerType.Normal:
                        result = adds.m_nNormal >= NormalCount ? StarNoCount : ResultOK;
                        break;
                    case DanceGroupAddPowerType.Money:
                        result = adds.m_nMoney >= MoneyCount ? StarNoCount : m_Mall.GetMoney(role) < MoneyPrice ? StarNoMoney : ResultOK;
                        break;
                    case DanceGroupAddPowerType.MCoin:
                        // M coins come only from a recharge, which is never paid.
                        result = StarNoMCoin;
                        break;
                    default:
                        result = ResultRefused;
                        break;
                }
            }
            if (result != ResultOK)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerResult, w => { w.PutUShort(result); w.PutUShort(req.m_nType); w.PutUShort(0); w.PutUShort(0); w.PutBool(false); }));
                return;
            }

            if (req.m_nType == (ushort)DanceGroupAddPowerType.Money)
            {
                m_Mall.Pay(session, MoneyPrice);
                adds.m_nMoney++;
                group.m_nStarPower += MoneyPower;
                AddContribution(role, star.m_nConMid);
            }
            else
            {
                adds.m_nNormal++;
                group.m_nStarPower += NormalPower;
                AddContribution(role, star.m_nConLow);
            }
            ushort oldLevel = group.m_nStarLevel;
            if (group.m_nStarPower >= star.m_nProgress)
            {
                group.m_nStarLevel++;
                group.m_nStarPower = CurrentStar(group) != null ? group.m_nStarPower - star.m_nProgress : 0;
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerResult, w =>
            {
                w.PutUShort(ResultOK);
                w.PutUShort(req.m_nType);
                w.PutUShort(group.m_nStarLevel);
                w.PutUShort((ushort)group.m_nStarPower);
                w.PutBool(false);
            }));
            if (group.m_nStarLevel != oldLevel)
            {
                SendToMembers(group, new GameServer.BodyOut(GameMsgType.MSG_S2C_DanceGroupActivityStarAddPowerNotify, w =>
                {
                    w.PutUShort(oldLevel);
                    w.PutUShort(group.m_nStarLevel);
                    w.PutUInt(group.m_nStarPower);
                }));
            }
        }

        /// <summary>
        /// A member opens the packet of a lit star, once: its items go into the bag.
        /// </summary>
        private void OnStarOpenPacket(Session session, GameMsgType msgType, byte[] body)
        {
            StarOpenPacketIn req = m_Server.Read<StarOpenPacketIn>(session, body);
            Role role = session.Role;
            if (req == null || role == null)
            {
                return;
            }
            Group group = GroupOfRole(role.m_nRoleID);
            Star star = Array.Find(Stars, s => s.m_nLevel == req.m_nStarLevel);
            List<ushort> opened = group != null ? OpenedPackets(group, role.m_nRoleID) : null;
            ushort result = group == null ? ResultNotFound : star == null || star.m_nLevel >= group.m_nStarLevel ? ResultRefused : opened.Contains(star.m_nLevel) ? StarOpened : ResultOK;
            if (result == ResultOK)
            {
                opened.Add(star.m_nLevel);
                GiveItems(session, star.m_Packet);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_DanceGroupActivityStarOpenPacketResult, w => { w.PutUShort(result); w.PutUShort(req.m_nStarLevel); }));
        }

        public class StarAddPowerIn : GameMsg_C2S_DanceGroupActivityStarAddPower
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nType = DataIn.GetUShort();
                return true;
            }
        }

        public class StarOpenPacketIn : GameMsg_C2S_DanceGroupActivityStarOpenPacket
        {
            public override bool doDecode(NetReadBuffer DataIn)
            {
                m_nStarLevel = DataIn.GetUShort();
                return true;
            }
        }
    }
}
