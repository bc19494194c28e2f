/*
 * Decodes star-show data from the server: headline info split by sex, friend state, agent,
 * friendship values, mall entries, and two kinds of announcements. Both announcement kinds share a
 * base that reads an id and one reward per reward type, and each subclass adds its own trailing
 * fields. Nested records are decoded inline by their parent, in stream order, so every doDecode
 * must consume exactly its own bytes. InitGuide fills announcement values locally instead of
 * reading the stream, and leaves cost data null, which GetCostCount treats as zero.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Mall;

namespace PrideLor.Client.Network.StarShow
{
    // 报头奖励类
    public class StarShowReward
    {
        /// <summary>
        /// Pairs a reward type, which defaults to Base, with an item. The class has no decode
        /// method of its own.
        /// </summary>
        public StarShowRewardType m_Type = StarShowRewardType.Base;
        public RewardItemOrMoney m_Item;
    }

    // 报头信息类
    public class StarShowHeadlineInfo
    {
        public StarShowState m_nState;
        public bool m_IsLoading;
        public bool m_HasSignUp;
        public uint m_nSignupCount;
        public uint m_nDeadline;
        public Dictionary<Sex_Type, List<StarShowHeadlineRole>> m_HeadLineRoleDic;
        public int m_nHeadlineCount;

        /// <summary>
        /// Reads the state byte, loading and sign-up flags, sign-up count and deadline, then two
        /// ushort-prefixed role lists: male first, then female. The dictionary is rebuilt on every
        /// call.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            StarShowHeadlineRole headline = null;
            ushort count = 0;
            m_nState = (StarShowState)DataIn.GetByte();
            m_IsLoading = DataIn.GetBool();
            m_HasSignUp = DataIn.GetBool();
            m_nSignupCount = DataIn.GetUInt();
            m_nDeadline = DataIn.GetUInt();
            m_HeadLineRoleDic = new System.Collections.Generic.Dictionary<Sex_Type, System.Collections.Generic.List<StarShowHeadlineRole>>();
            System.Collections.Generic.List<StarShowHeadlineRole> headlineList = new System.Collections.Generic.List<StarShowHeadlineRole>();
            // 男报头名单
            count = DataIn.GetUShort();
            // m_nHeadlineCount is added to and never reset. On a fresh instance, 3 male and 2
            // female roles give 5, but decoding again into the same object adds to the old total.
            m_nHeadlineCount += count;
            for (int i = 0; i < count; i++)
            {
                headline = new StarShowHeadlineRole();
                headline.doDecode(DataIn);
                headlineList.Add(headline);
            }
            m_HeadLineRoleDic.Add(Sex_Type.Male, headlineList);
            // 女报头名单
            headlineList = new System.Collections.Generic.List<StarShowHeadlineRole>();
            count = DataIn.GetUShort();
            m_nHeadlineCount += count;
            for (int i = 0; i < count; i++)
            {
                headline = new StarShowHeadlineRole();
                headline.doDecode(DataIn);
                headlineList.Add(headline);
            }
            m_HeadLineRoleDic.Add(Sex_Type.Female, headlineList);
        }
    }

    /// <summary>
    /// 明星/大咖展好友信息类
    /// </summary>
    public class StarShowFriendInfo
    {
        public uint m_nFriendId;
        public byte m_nModelLevel;
        public bool m_IsMement;
        public int m_nPrivity;
        public bool m_CanGuest;
        public bool m_CanReceive;
        public uint m_NextInviteTime;       // 0为没发送过
        public uint m_InvitedValidTime;
        public bool m_HasExcuteCount;
        public bool m_IsExcuding;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nFriendId = DataIn.GetUInt();
            m_nModelLevel = DataIn.GetByte();
            // The flag is true only when the byte is exactly 1; 0 and any other value give false.
            m_IsMement = DataIn.GetByte() == 1;
            m_nPrivity = DataIn.GetInt();
            m_CanGuest = DataIn.GetBool();
            m_CanReceive = DataIn.GetBool();
            m_NextInviteTime = DataIn.GetUInt();
            m_InvitedValidTime = DataIn.GetUInt();
            m_HasExcuteCount = DataIn.GetBool();
            m_IsExcuding = DataIn.GetBool();
        }

        /// <summary>
        /// Sets only these three fields for a friend with no server data; every other field keeps
        /// its default of 0 or false.
        /// </summary>
        public void InitEmpty()
        {
            m_nModelLevel = 1;
            m_CanGuest = true;
            m_HasExcuteCount = true;
        }
    }

    // 首页信息类
    public class StarShowHeadlineRole
    {
        public uint m_nRoleId;
        public string m_StrName;
        public string m_StrGroupName;
        public Dictionary<ItemCloth_Type, uint> m_ClothDic;

        /// <summary>
        /// Reads the role id and two prefixed strings, then a ushort count followed by that many
        /// pairs of a cloth type byte and a uint key.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleId = DataIn.GetUInt();
            m_StrName = DataIn.GetPerfixString();
            m_StrGroupName = DataIn.GetPerfixString();
            ushort count = DataIn.GetUShort();
            m_ClothDic = new Dictionary<ItemCloth_Type, uint>();
            ItemCloth_Type type = ItemCloth_Type.ItemCloth_Type_Begin;
            uint clothKey = 0;
            for (ushort i = 0; i < count; i++)
            {
                type = (ItemCloth_Type)DataIn.GetByte();
                clothKey = DataIn.GetUInt();
                // When the same cloth type appears more than once, the first key is kept and the
                // later ones are read but dropped.
                if (!m_ClothDic.ContainsKey(type))
                {
                    m_ClothDic.Add(type, clothKey);
                }
            }
        }
    }

    /// <summary>
    /// 明星/大咖展报幕基础类
    /// </summary>
    public class StarShowAnnounceBase
    {
        public ushort m_nAnnounceId;
        public Dictionary<StarShowRewardType, RewardItem> m_RewardDic;
        public bool m_IsGuide;

        public virtual void doDecode(NetReadBuffer DataIn)
        {
            m_nAnnounceId = DataIn.GetUShort();
            RewardItem reward = null;
            m_RewardDic = new Dictionary<StarShowRewardType, RewardItem>();
            // Reads one RewardItem for each reward type from Base up to but not including Max, in
            // enum order, so the stream must carry exactly that many rewards.
            for (StarShowRewardType type = StarShowRewardType.Base; type < StarShowRewardType.Max; type++)
            {
                reward = new RewardItem();
                reward.doDecode(DataIn);
                if (!m_RewardDic.ContainsKey(type))
                {
                    m_RewardDic.Add(type, reward);
                }
            }
        }

        /// <summary>
        /// Only sets the guide flag; m_RewardDic is left as it was, which is null if no decode has
        /// run.
        /// </summary>
        public virtual void InitGuide()
        {
            m_IsGuide = true;
        }
    }

    // 首页报幕类
    /// <summary>
    /// 明星/大咖展首页报幕信息类
    /// </summary>
    public class StarShowOfficeAnnounce
    {
        public bool s_IsExcutingSelf;               // 在本界面执行演出的不计时
        public bool m_HasFreeRefresh;               // 每次明星展只有一次免费
        public ushort m_nPayCount;
        public byte m_nExecutingCount;
        public byte m_nMaxExcuteCount;
        private Dictionary<ushort, StarShowOfficeAnnounceInfo> m_AnnounceDic;
        public List<StarShowOfficeAnnounceInfo> m_AnnounceList;

        /// <summary>
        /// Reads the header fields and a ushort entry count; each entry is a ushort key followed by
        /// the announcement body.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            s_IsExcutingSelf = DataIn.GetBool();
            m_HasFreeRefresh = DataIn.GetBool();
            m_nPayCount = DataIn.GetUShort();
            m_nExecutingCount = DataIn.GetByte();
            m_nMaxExcuteCount = DataIn.GetByte();
            ushort count = DataIn.GetUShort();
            m_AnnounceList = new List<StarShowOfficeAnnounceInfo>();
            m_AnnounceDic = new Dictionary<ushort, StarShowOfficeAnnounceInfo>();
            StarShowOfficeAnnounceInfo announceInfo = null;
            ushort key = 0;
            for (int i = 0; i < count; i++)
            {
                key = DataIn.GetUShort();
                announceInfo = new StarShowOfficeAnnounceInfo();
                announceInfo.doDecode(DataIn);
                // The key is set after decode because the announcement body itself does not
                // contain it.
                announceInfo.m_Key = key;
                m_AnnounceList.Add(announceInfo);
                // The list keeps every entry, while the dictionary keeps the first entry per key.
                // Keys 5 and 5 give two list entries and one dictionary entry.
                if (!m_AnnounceDic.ContainsKey(key))
                {
                    m_AnnounceDic.Add(key, announceInfo);
                }
            }
        }

        /// <summary>
        /// Removes the entry found under this key from the list, and drops the dictionary entry
        /// only if that removal succeeded. If no decode has run or the key is absent, nothing
        /// happens. With duplicate keys, only the first-decoded entry can be removed; the other
        /// stays in the list with no key left in the dictionary.
        /// </summary>
        public void RemoveAnnounce(ushort key)
        {
            if (m_AnnounceDic != null && m_AnnounceDic.ContainsKey(key))
            {
                if (!m_AnnounceList.Remove(m_AnnounceDic[key]))
                {
                    UnityEngine.Debug.LogError("StarShowOfficeAnnounce.RemoveAnnounce Remove fail");
                }
                else
                {
                    m_AnnounceDic.Remove(key);
                }
            }
        }
    }

    // 单个报幕信息类
    public class StarShowOfficeAnnounceInfo : StarShowAnnounceBase
    {
        public Dictionary<uint, RewardItemElem> m_CostDic;
        public List<RewardItemElem> m_Cost;
        public int m_nDuration;
        public ushort m_Key;

        /// <summary>
        /// Reads the base fields, then an int duration, then two ushort-prefixed cost lists, the
        /// regular costs and then the extra ones. Both lists are appended to the same m_Cost.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            m_nDuration = DataIn.GetInt();
            m_Cost = new List<RewardItemElem>();
            m_CostDic = new Dictionary<uint, RewardItemElem>();
            RewardItemElem cost = null;
            ushort count = DataIn.GetUShort();
            for (ushort i = 0; i < count; i++)
            {
                cost = new RewardItemElem();
                cost.doDecode(DataIn);
                m_Cost.Add(cost);
                if (!m_CostDic.ContainsKey(cost.ItemId))
                {
                    m_CostDic.Add(cost.ItemId, cost);
                }
            }
            // 额外消耗
            count = DataIn.GetUShort();
            for (ushort i = 0; i < count; i++)
            {
                cost = new RewardItemElem();
                cost.doDecode(DataIn);
                m_Cost.Add(cost);
                // An extra cost whose item id already appeared is kept in m_Cost but not in
                // m_CostDic, so GetCostCount does not see it.
                if (!m_CostDic.ContainsKey(cost.ItemId))
                {
                    m_CostDic.Add(cost.ItemId, cost);
                }
            }
        }

        /// <summary>
        /// 引导中数据不从服务器获取直接初始化
        /// </summary>
        public override void InitGuide()
        {
            // For guide mode, the duration is set to int.MaxValue and the costs are nulled rather
            // than decoded.
            base.InitGuide();
            m_nDuration = int.MaxValue;
            m_Cost = null;
            m_CostDic = null;
        }

        /// <summary>
        /// Returns the Count of the first cost stored for this item id, and 0 when the cost
        /// dictionary is null (as in guide mode), the id is missing, or the stored entry is null.
        /// </summary>
        public int GetCostCount(uint id)
        {
            int count = 0;
            if (m_CostDic != null && m_CostDic.ContainsKey(id) && m_CostDic[id] != null)
            {
                count = m_CostDic[id].Count;
            }
            return count;
        }
    }

    // 我的报幕集合类
    public class StarShowMyAnnounce
    {
        public byte m_nExecutingNum;
        public byte m_nMaxExecuteNum;
        public StarShowMyAnnounceInfo[] m_AnnounceInfoArr;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nExecutingNum = DataIn.GetByte();
            m_nMaxExecuteNum = DataIn.GetByte();
            // The array length is taken from a ushort in the stream, and each element is then
            // decoded in order.
            m_AnnounceInfoArr = new StarShowMyAnnounceInfo[DataIn.GetUShort()];
            for (int i = 0; i < m_AnnounceInfoArr.Length; i++)
            {
                m_AnnounceInfoArr[i] = new StarShowMyAnnounceInfo();
                m_AnnounceInfoArr[i].doDecode(DataIn);
            }
        }
    }

    // 我的报幕信息类
    public class StarShowMyAnnounceInfo : StarShowAnnounceBase
    {
        public string m_Id;
        public byte m_nFriendCount;
        public uint m_nDuration;
        public bool m_HasRare;

        /// <summary>
        /// Reads the base fields first, then the prefixed id string, the friend count byte, the
        /// uint duration and the rare flag.
        /// </summary>
        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            m_Id = DataIn.GetPerfixString();
            m_nFriendCount = DataIn.GetByte();
            m_nDuration = DataIn.GetUInt();
            m_HasRare = DataIn.GetBool();
        }

        /// <summary>
        /// 引导中数据不从服务器获取直接初始化
        /// </summary>
        public override void InitGuide()
        {
            // Guide mode sets one friend, the largest possible duration and no rare reward,
            // without reading the stream.
            base.InitGuide();
            m_nFriendCount = 1;
            m_nDuration = uint.MaxValue;
            m_HasRare = false;
        }
    }
    
    public class StarShowMallInfo : MallExchangeInfoBase
    {
        public uint m_nFashion;

        public uint m_Index;

        /// <summary>
        /// Calls the base decode first, then reads the gold coin as an int cast to uint, so -1
        /// becomes 4294967295, then the fashion value. m_Index is not read here.
        /// </summary>
        public override void DoDecode(NetReadBuffer DataIn)
        {
            base.DoDecode(DataIn);

            this.m_nGoldCoin = (uint)DataIn.GetInt();
            this.m_nFashion = DataIn.GetUInt();
        }

    }

    // 经纪人信息类
    public class StarShowAgentInfo
    {
        public byte m_nAgentClothId;
        public bool m_NeedGreet;
        public byte m_nGreetId;

        /// <summary>
        /// Reads the agent cloth id byte, the greet flag and then the greet id byte.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nAgentClothId = DataIn.GetByte();
            m_NeedGreet = DataIn.GetBool();// 已经打过招呼为false
            m_nGreetId = DataIn.GetByte();
        }
    }

    /// <summary>
    /// 好友转发列表友情值信息类
    /// </summary>
    public class StarShowMomentReceiveInfo
    {
        public uint m_nFriendID;
        public int m_nPrivity;

        /// <summary>
        /// Reads the friend id and then the signed friendship value.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nFriendID = DataIn.GetUInt();
            m_nPrivity = DataIn.GetInt();
        }
    }

    public class GameMsg_S2C_StarShow_SyncRefresh : GameMsgBase
    {
        public GameMsg_S2C_StarShow_SyncRefresh() : base(GameMsgType.MSG_S2C_StarShow_SyncRefresh) { }

        /// <summary>
        /// This message has no body; decode consumes nothing and reports success.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_StarShow_SyncRefresh();
        }
    }
}
