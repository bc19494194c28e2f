// Stand-in for the game server's VIP: each role's VIP state, opened with a VIP card item or one bought, and its daily growth reward.
using System;
using System.Collections.Generic;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Login;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network.VIP;

namespace GameServer
{
    /// <summary>
    /// A new role is no VIP. Using one of the VIP cards that the VIP window names (item types
    /// 31005 to 31008: a month, three, six and twelve), or buying one at the mall's price (in gold)
    /// from the VIP window, makes it a VIP of level 1 for that long, or lengthens its VIP; a VIP
    /// takes its daily growth once a day. The role data's "VIP" block and
    /// each change (UpdateVIPInfo) carry the state. Each level reward has a VIP part (LevelUpItem):
    /// a VIP gets it with the level; a role that is no VIP takes it once it opens its VIP from the
    /// level-up window (RewardFrom.LevelUp, as SendOpenVipFrom names it): the client then hears
    /// where the VIP was opened from (GetOpenVipFrom) and asks for that extra reward.
    /// </summary>
    public class VipAnswers
    {
        public static readonly uint[] CardTypes = new uint[] { 31005, 31006, 31007, 31008 };
        public static readonly int[] CardMonths = new int[] { 1, 3, 6, 12 };
        public const int DailyGrowth = 10;
        public const uint LevelUpItem = 50001;
        public const byte ExtraRewardNone = 1;
        public const byte BuyVipRefused = 1;

        /// <summary>
        /// The VIP exp each level starts at; a level's bonus rate is ten times its number.
        /// </summary>
        public static readonly int[] LevelExp = new int[] { 0, 100, 300 };
        public const int ConsumedPtExpBonusRate = 10;

        public class RoleVip
        {
            public ushort m_nLevel;
            public uint m_nExp;
            public DateTime m_Expired = DateTime.MinValue;
            public DateTime m_GrowthTaken = DateTime.MinValue;
            public List<byte> m_OpenFrom = new List<byte>();
            public int m_nLevelUpRewards;
        }

        private readonly GameServer m_Server;
        private ItemAnswers m_Items;
        private readonly Dictionary<uint, RoleVip> m_Vips = new Dictionary<uint, RoleVip>();

        public VipAnswers(GameServer server)
        {
            m_Server = server;
        }

        public static VipAnswers Attach(GameServer server, ItemAnswers items)
        {
            VipAnswers vip = new VipAnswers(server);
            vip.m_Items = items;
            items.Profiles.Vip = vip;
            server.RolePacketWriters.Add(vip.WriteVipBlock);
            items.ItemUses.Add(vip.UseCard);
            server.Register(GameMsgType.MSG_C2S_RequestBuyVip, vip.OnRequestBuyVip);
            server.Register(GameMsgType.MSG_C2S_SendOpenVipFrom, vip.OnSendOpenVipFrom);
            server.Register(GameMsgType.MSG_C2S_GetVIPExpReward, vip.OnGetVIPExpReward);
            server.Register(GameMsgType.MSG_C2S_RequestVipExtraReward, vip.OnRequestVipExtraReward);
            return vip;
        }

        public RoleVip Of(Role role)
        {
            RoleVip vip;
            if (!m_Vips.TryGetValue(role.m_nRoleID, out vip))
            {
                vip = new RoleVip();
                m_Vips[role.m_nRoleID] = vip;
            }
            return vip;
        }

        public bool IsVip(Role role)
        {
            return Of(role).m_Expired > DateTime.UtcNow;
        }

        private static void WriteInfo(NetWriteBuffer w, RoleVip vip)
        {
            bool valid = vip.m_Expired > DateTime.UtcNow;
            w.PutBool(valid);
            w.PutUShort(vip.m_nLevel);
            w.PutUInt(vip.m_nExp);
            w.PutUInt(valid ? (uint)(vip.m_Expired - new DateTime(1970, 1, 1)).TotalSeconds : 0);
            w.PutBool(valid && vip.m_GrowthTaken.Date != DateTime.UtcNow.Date);
        }

        /// <summary>
        /// The VIP info, the daily growth, the bonus rate, then the levels' privileges in the layout
        /// CVIPPrivilegeInfo reads: a better experience bonus and room for more friends, nothing else.
        /// </summary>
        private void WriteVipBlock(Account account, GameMsg_S2C_CreateRoleSuc msg)
        {
            NetWriteBuffer w = new NetWriteBuffer();
            WriteInfo(w, Of(account.m_Role));
            w.PutInt(DailyGrowth);
            w.PutInt(ConsumedPtExpBonusRate);
            w.PutUShort((ushort)LevelExp.Length);
            for (int i = 0; i < LevelExp.Length; i++)
            {
                w.PutUShort((ushort)(i + 1));
                w.PutInt(LevelExp[i]);
                for (int flag = 0; flag < 5; flag++)
                {
                    w.PutBool(false);
                }
                w.PutByte((byte)(10 * (i + 1)));
                w.PutByte(0);
                w.PutString(string.Empty);
                w.PutUShort(0);
                w.PutInt(0);
                w.PutBool(false);
                w.PutUShort((ushort)(100 + 50 * (i + 1)));
                w.PutUShort(50);
                w.PutUShort(0);
                w.PutUShort(0);
                w.PutUShort(0);
                w.PutUShort(0);
                w.PutUInt(0);
                w.PutUInt(0);
                w.PutByte(100);
                w.PutByte(0);
                w.PutByte(0);
                w.PutInt(0);
                w.PutInt(0);
                w.PutUInt(0);
            }
            msg.m_Packets["VIP"] = w.ToArray();
        }

        private void SendInfo(Session session)
        {
            RoleVip vip = Of(session.m_Account.m_Role);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_UpdateVIPInfo, w => WriteInfo(w, vip)));
        }

        /// <summary>
        /// count VIP cards add their months to the VIP time left (from now when it has ended); the
        /// client hears the reward windows its VIP window was opened from.
        /// </summary>
        private bool UseCard(Session session, CItemInfo info, int count)
        {
            int card = Array.IndexOf(CardTypes, info.m_nType);
            if (card < 0)
            {
                return false;
            }
            RoleVip vip = Of(session.m_Account.m_Role);
            Lengthen(session, card, count);
            if (vip.m_OpenFrom.Count > 0)
            {
                List<byte> opened = new List<byte>(vip.m_OpenFrom);
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetOpenVipFrom, w => { w.PutUShort((ushort)opened.Count); opened.ForEach(w.PutByte); }));
            }
            return true;
        }

        /// <summary>
        /// count of the card add their months to the VIP time left (from now when it has ended),
        /// at least level 1; the client hears the VIP state.
        /// </summary>
        private void Lengthen(Session session, int card, int count)
        {
            RoleVip vip = Of(session.m_Account.m_Role);
            DateTime from = vip.m_Expired > DateTime.UtcNow ? vip.m_Expired : DateTime.UtcNow;
            vip.m_Expired = from.AddMonths(CardMonths[card] * count);
            vip.m_nLevel = Math.Max(vip.m_nLevel, (ushort)1);
            SendInfo(session);
        }

        /// <summary>
        /// A VIP card bought at the mall's price for it: paid, it makes the role a VIP as the card
        /// does; a card the mall does not sell, or a role that cannot pay, is refused.
        /// </summary>
        private void OnRequestBuyVip(Session session, GameMsgType msgType, byte[] body)
        {
            if (session.Role == null || body.Length < 4)
            {
                return;
            }
            uint cardID = new NetReadBuffer(body).GetUInt();
            int card = Array.IndexOf(CardTypes, cardID);
            MallReturnType paid = card < 0 ? MallReturnType.MALL_NOTSELL : m_Items.Mall.PayFor(session, cardID);
            if (paid == MallReturnType.MALL_OK)
            {
                Lengthen(session, card, 1);
            }
            string tip = paid == MallReturnType.MALL_OK ? string.Empty : paid == MallReturnType.MALL_BILL_CHANGE_NOTENOUGH ? "VIP_BuyVIP_NotEnoughMoney" : MallAnswers.TipOf(paid);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestBuyVipRes, w => { w.PutByte(paid == MallReturnType.MALL_OK ? (byte)0 : BuyVipRefused); w.PutString(tip); }));
        }

        /// <summary>
        /// The VIP part of a level's reward: given to a VIP, kept for a role that is no VIP.
        /// </summary>
        public List<RewardItemElem> LevelUpReward(Session session)
        {
            List<RewardItemElem> items = new List<RewardItemElem>() { new RewardItemElem() { m_nItemID = LevelUpItem, m_nCount = 1, m_nMatune = -1 } };
            RoleVip vip = Of(session.m_Account.m_Role);
            if (vip.m_Expired > DateTime.UtcNow)
            {
                Give(session, items);
            }
            else
            {
                vip.m_nLevelUpRewards++;
            }
            return items;
        }

        private void Give(Session session, List<RewardItemElem> items)
        {
            foreach (RewardItemElem item in items)
            {
                CItemInfo info = m_Items.GetInfo(item.m_nItemID);
                ushort at = m_Items.AddItem(session.m_Account.m_Role, info, item.m_nCount);
                m_Items.SendPlace(session, (ushort)PrideLor.Client.Network.Item.CItemBase.GetColumn(info), at);
            }
        }

        /// <summary>
        /// The extra reward of where the VIP was opened from: a VIP takes the level rewards' VIP
        /// parts it was kept; none left answers ExtraRewardNone.
        /// </summary>
        private void OnRequestVipExtraReward(Session session, GameMsgType msgType, byte[] body)
        {
            if (session.m_Account == null || session.m_Account.m_Role == null || body.Length < 1)
            {
                return;
            }
            byte type = body[0];
            RoleVip vip = Of(session.m_Account.m_Role);
            List<RewardItemElem> items = new List<RewardItemElem>();
            if (type == RewardFrom.LevelUp && vip.m_Expired > DateTime.UtcNow)
            {
                for (; vip.m_nLevelUpRewards > 0; vip.m_nLevelUpRewards--)
                {
                    items.Add(new RewardItemElem() { m_nItemID = LevelUpItem, m_nCount = 1, m_nMatune = -1 });
                }
                Give(session, items);
            }
            byte error = items.Count > 0 ? (byte)VipRechargeError.Vip_Reward_Ok : ExtraRewardNone;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestVipExtraRewardRes, w =>
            {
                w.PutByte(error);
                w.PutByte(type);
                w.PutUShort((ushort)(items.Count > 0 ? 1 : 0));
                if (items.Count > 0)
                {
                    ItemAnswers.WriteRewards(w, items);
                    w.PutInt(0);
                    w.PutInt(0);
                    w.PutByte(1);
                }
            }));
        }

        /// <summary>
        /// The VIP window opened (or closed, an empty list), with the reward windows it was opened
        /// from: the client hears its VIP state.
        /// </summary>
        private void OnSendOpenVipFrom(Session session, GameMsgType msgType, byte[] body)
        {
            if (session.Role != null)
            {
                NetReadBuffer r = new NetReadBuffer(body);
                List<byte> from = new List<byte>();
                ushort count = r.GetUShort();
                for (int i = 0; i < count && !r.ReadError; i++)
                {
                    from.Add(r.GetByte());
                }
                Of(session.m_Account.m_Role).m_OpenFrom = from;
                SendInfo(session);
            }
        }

        /// <summary>
        /// A VIP's growth of the day: its VIP exp grows; none for a role that is no VIP or took it.
        /// </summary>
        private void OnGetVIPExpReward(Session session, GameMsgType msgType, byte[] body)
        {
            if (session.m_Account == null || session.m_Account.m_Role == null)
            {
                return;
            }
            RoleVip vip = Of(session.m_Account.m_Role);
            if (vip.m_Expired <= DateTime.UtcNow || vip.m_GrowthTaken.Date == DateTime.UtcNow.Date)
            {
                return;
            }
            vip.m_GrowthTaken = DateTime.UtcNow;
            vip.m_nExp += DailyGrowth;
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_GetVIPExpRewardSuc, w => { w.PutInt(DailyGrowth); w.PutInt(0); w.PutUShort(0); }));
            SendInfo(session);
        }
    }
}
