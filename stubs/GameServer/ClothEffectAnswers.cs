// Stand-in for the game server's cloth effects: raising a cloth's effect a level, putting a seal's effect on a cloth,
// each role's handbook progress of the effect suits, and the effect suits' themes a role has (theme rooms).
using System;
using System.Collections.Generic;
using System.IO;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Cloth;
using PrideLor.Client.Data.GeneEffect;
using PrideLor.Client.Data.Transform;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Player;

namespace GameServer
{
    /// <summary>
    /// A cloth carries the effect its item table row gives it, kept on the role's item
    /// (ItemAnswers). A level-up takes the cost the effect table names (items, then gold) and puts
    /// the next level's effect on the cloth; a seal (the item an effect is tied to) puts its
    /// effect for the cloth's part on the cloth, taking as many seals as the effect uses. A role's
    /// handbook progress of a suit is the share of the suit's effects its clothes carry. A role has
    /// an effect suit's theme (a cloth effect transform of StaticData/clotheffecttransform.bytes,
    /// with its powers) when its clothes carry an effect of the suit on each of the suit's parts; a
    /// theme with the create-room power makes the role's theme rooms, switched to an amusement room
    /// of the theme's scene. The role hears its progress and its suits on entering the world and
    /// after each change.
    /// </summary>
    public class ClothEffectAnswers
    {
        public const int ErrorNoCloth = 1;
        public const int ErrorNoEffect = 2;
        public const int ErrorNoItems = 3;
        public const int ErrorNoMoney = 55;

        private readonly GameServer m_Server;
        private readonly ItemAnswers m_Items;
        private ClothEffectStaticDataMgr m_Table;
        private CTransfomrInfoMgr m_Themes;

        public ClothEffectAnswers(GameServer server, ItemAnswers items)
        {
            m_Server = server;
            m_Items = items;
        }

        public static ClothEffectAnswers Attach(GameServer server, ItemAnswers items, RoomAnswers rooms, AmusementAnswers amusement)
        {
            ClothEffectAnswers effects = new ClothEffectAnswers(server, items);
            rooms.ThemeOf = effects.CreateRoomTheme;
            rooms.ToThemeAmusementRoom = (players, host, name, theme) => amusement.OpenThemeRoom(players, host, name, effects.SceneOf(theme), theme);
            server.RoleEntered.Add(effects.OnRoleEntered);
            server.Register(GameMsgType.MSG_C2S_LevelUpEffect, effects.OnLevelUpEffect);
            server.Register(GameMsgType.MSG_C2S_ReplaceClothEffect, effects.OnReplaceClothEffect);
            return effects;
        }

        /// <summary>
        /// The cloth effect tables of StaticData/effect.bytes (in the item table's folder).
        /// </summary>
        public ClothEffectStaticDataMgr Table
        {
            get
            {
                if (m_Table == null)
                {
                    CEffectInfoMgr effects = new CEffectInfoMgr();
                    string path = Path.Combine(Path.Combine(m_Items.DataFolder, "StaticData"), "effect.bytes");
                    XQFileStream file = new XQFileStream();
                    if (File.Exists(path) && file.Open(File.ReadAllBytes(path)))
                    {
                        effects.Load(file);
                    }
                    m_Table = effects.m_ClothEffectStaticDataMgr;
                }
                return m_Table;
            }
        }

        /// <summary>
        /// The effect suits' themes of StaticData/clotheffecttransform.bytes.
        /// </summary>
        public CTransfomrInfoMgr Themes
        {
            get
            {
                if (m_Themes == null)
                {
                    CTransfomrInfoMgr themes = new CTransfomrInfoMgr();
                    string path = Path.Combine(Path.Combine(m_Items.DataFolder, "StaticData"), "clotheffecttransform.bytes");
                    XQFileStream file = new XQFileStream();
                    if (File.Exists(path) && file.Open(File.ReadAllBytes(path)))
                    {
                        themes.LoadEffectTransfrom(file);
                    }
                    m_Themes = themes;
                }
                return m_Themes;
            }
        }

        /// <summary>
        /// The themes whose effect suit has each of its parts carried by a cloth of the role, with
        /// their powers.
        /// </summary>
        public List<PlayerClothEffectSuit> SuitsOf(Role role)
        {
            HashSet<uint> carried = new HashSet<uint>();
            foreach (ItemAnswers.ServerItem item in m_Items.GetItems(role).Values)
            {
                carried.Add(item.m_nEffectId);
            }
            List<PlayerClothEffectSuit> suits = new List<PlayerClothEffectSuit>();
            foreach (CClothEffectTransformInfo theme in Themes.DicEffectTransfromInfo.Values)
            {
                ClothEffectSuitMgr suitEffects = Table.GetSuitMgr(theme.EffectSuitID);
                if (suitEffects == null)
                {
                    continue;
                }
                HashSet<ushort> parts = new HashSet<ushort>();
                HashSet<ushort> partsCarried = new HashSet<ushort>();
                foreach (List<ClothEffectInfo> level in suitEffects.DicClothEffectInfo.Values)
                {
                    foreach (ClothEffectInfo effect in level)
                    {
                        parts.Add(effect.m_ItemClothType);
                        if (carried.Contains(effect.m_EffectID))
                        {
                            partsCarried.Add(effect.m_ItemClothType);
                        }
                    }
                }
                if (parts.Count > 0 && partsCarried.SetEquals(parts))
                {
                    PlayerClothEffectSuit suit = new PlayerClothEffectSuit();
                    suit.m_ClothEffectTransformID = theme.ID;
                    suit.m_ListPowerID.AddRange(theme.ListPowerID);
                    suits.Add(suit);
                }
            }
            return suits;
        }

        private void SendSuits(Session session)
        {
            GameMsg_S2C_SyncClothEffectTransformInfo msg = new GameMsg_S2C_SyncClothEffectTransformInfo();
            msg.m_ListSuit = SuitsOf(session.m_Account.m_Role);
            session.Send(msg);
        }

        /// <summary>
        /// The theme of the role's first suit with the create-room power; 0: none.
        /// </summary>
        public uint CreateRoomTheme(Session session)
        {
            PlayerClothEffectSuit suit = session.Role != null ? SuitsOf(session.Role).Find(s => s.HasPower(EClothEffectPower.CreateRoom)) : null;
            return suit != null ? suit.m_ClothEffectTransformID : 0;
        }

        /// <summary>
        /// The amusement scene of the theme.
        /// </summary>
        public byte SceneOf(uint theme)
        {
            CClothEffectTransformInfo info = Themes.GetClothEffectTransform(theme);
            return info != null ? (byte)info.AmusementID : (byte)0;
        }

        private ItemAnswers.ServerItem ClothAt(Role role, ushort column, ushort index)
        {
            ItemAnswers.ServerItem item;
            m_Items.GetItems(role).TryGetValue(((uint)column << 16) | index, out item);
            return item != null && item.m_Info.IsCloth() ? item : null;
        }

        /// <summary>
        /// The suit's handbook progress in percent: its effects that some cloth of the role carries.
        /// </summary>
        private uint Progress(Role role, ushort suit)
        {
            ClothEffectSuitMgr suitEffects = Table.GetSuitMgr(suit);
            if (suitEffects == null)
            {
                return 0;
            }
            HashSet<uint> carried = new HashSet<uint>();
            foreach (ItemAnswers.ServerItem item in m_Items.GetItems(role).Values)
            {
                carried.Add(item.m_nEffectId);
            }
            int all = 0;
            int have = 0;
            foreach (List<ClothEffectInfo> level in suitEffects.DicClothEffectInfo.Values)
            {
                foreach (ClothEffectInfo effect in level)
                {
                    all++;
                    have += carried.Contains(effect.m_EffectID) ? 1 : 0;
                }
            }
            return (uint)(all > 0 ? 100 * have / all : 0);
        }

        private void SendProgress(Session session, ushort suit)
        {
            GameMsg_S2C_RefreshClothEffectHandbookProgress msg = new GameMsg_S2C_RefreshClothEffectHandbookProgress();
            msg.m_Progress.m_SuitID = suit;
            msg.m_Progress.m_CompleteProgress = Progress(session.m_Account.m_Role, suit);
            session.Send(msg);
        }

        private void OnRoleEntered(Session session, Account account)
        {
            foreach (ClothEffectSuitInfo suit in Table.ListSuitInfo())
            {
                SendProgress(session, suit.m_SuitID);
            }
            SendSuits(session);
        }

        /// <summary>
        /// Column and slot of the cloth: its effect's next level, for the cost of a level-up (the
        /// discounted cost once the suit's handbook is complete); only gold is taken as money.
        /// </summary>
        private void OnLevelUpEffect(Session session, GameMsgType msgType, byte[] body)
        {
            NetReadBuffer r = new NetReadBuffer(body);
            ushort column = r.GetUShort();
            ushort slot = r.GetUShort();
            if (r.ReadError || session.m_Account == null || session.m_Account.m_Role == null)
            {
                return;
            }
            Role role = session.m_Account.m_Role;
            ItemAnswers.ServerItem cloth = ClothAt(role, column, slot);
            ClothEffectLevelUpInfo levelUp = cloth != null ? Table.GetLevelUpInfo(cloth.m_nEffectId) : null;
            ClothEffectInfo effect = cloth != null ? Table.GetClothEffectInfoByEffectId(cloth.m_nEffectId) : null;
            int error = cloth == null ? ErrorNoCloth : levelUp == null || effect == null ? ErrorNoEffect : 0;
            ClothEffectLevelUpCostInfo cost = null;
            if (error == 0)
            {
                cost = Progress(role, effect.m_SuitID) < 100 ? levelUp.m_LevelUpCostInfo : levelUp.m_DiscountsLevelUpCostInfo;
                bool gold = (Money_Type)cost.m_LevelCostMoneyType == Money_Type.GoldCoin;
                error = !cost.m_ListLevelCostItem.TrueForAll(c => ActivityAnswers.CountItem(m_Items, session, c.ItemID) >= c.ItemCount) ? ErrorNoItems
                    : cost.m_LevelCostMoneyNum > 0 && !(gold && m_Items.Mall.Pay(session, (int)cost.m_LevelCostMoneyNum)) ? ErrorNoMoney : 0;
            }
            if (error != 0)
            {
                session.Send(new GameMsg_S2C_LevelUpEffectFail() { m_nError = error });
                return;
            }
            foreach (ClothEffectItemConfig item in cost.m_ListLevelCostItem)
            {
                ActivityAnswers.TakeItem(m_Items, session, item.ItemID, item.ItemCount);
            }
            cloth.m_nEffectId = levelUp.m_NextLevelEffectId;
            m_Items.SendPlace(session, column, slot);
            session.Send(new GameMsg_S2C_LevelUpEffectResult() { m_nColumn = column, m_nSlot = slot, m_EffectId = cloth.m_nEffectId });
            SendProgress(session, effect.m_SuitID);
            SendSuits(session);
        }

        /// <summary>
        /// Column and slot of the cloth and the effect to put on it: an effect of the cloth's part,
        /// for the seals it uses.
        /// </summary>
        private void OnReplaceClothEffect(Session session, GameMsgType msgType, byte[] body)
        {
            NetReadBuffer r = new NetReadBuffer(body);
            ushort column = r.GetUShort();
            ushort slot = r.GetUShort();
            uint effectId = r.GetUInt();
            if (r.ReadError || session.m_Account == null || session.m_Account.m_Role == null)
            {
                return;
            }
            ItemAnswers.ServerItem cloth = ClothAt(session.m_Account.m_Role, column, slot);
            ClothEffectInfo effect = Table.GetClothEffectInfoByEffectId(effectId);
            int error = cloth == null ? ErrorNoCloth
                : effect == null || effect.m_ItemClothType != cloth.m_Info.GetClothPos() ? ErrorNoEffect
                : !ActivityAnswers.TakeItem(m_Items, session, effect.m_RelatedItemId, (int)effect.m_UseCount) ? ErrorNoItems : 0;
            if (error != 0)
            {
                session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ReplaceClothEffectFail, w => w.PutInt(error)));
                return;
            }
            cloth.m_nEffectId = effectId;
            m_Items.SendPlace(session, column, slot);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ReplaceClothEffectResult, w => { }));
            SendProgress(session, effect.m_SuitID);
            SendSuits(session);
        }
    }
}
