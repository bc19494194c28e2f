/*
 * Quest completion conditions are modelled as IQuestComplete objects. Each one reads its own
 * payload from an XQFileStream, exposes it through an untyped Value, and builds a requirement line
 * in GetCompleteString. CompleteString is a lazily built shared instance that holds short key
 * strings and display texts fetched from SystemTips. The GetCompleteString overrides use those
 * texts as string.Format patterns. QuestCompleteItemBase keeps a list of item entries created
 * through QuestCompleteFactory, fills it from the stream or merges CQuestItem lists into it, and
 * four subclasses reuse it with only a different reported type. The remaining classes each hold
 * one ushort, int or bool that Load reads and Value sets by unboxing to that exact type.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Json;
using PrideLor.Client.Data.Tips;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Data.Quest
{
    /// <summary>
    /// Reach this through Instance rather than new. Each instance runs every field initializer
    /// again, which calls SystemTips.GetTipsContent once per cs_ field.
    /// </summary>
    public class CompleteString
    {
        // key_value
        private static CompleteString mInstance = null;
        /// <summary>
        /// Builds the object on the first read and returns that same object afterwards. All field
        /// initializers, including every GetTipsContent call below, run at that first read. The
        /// texts are therefore whatever SystemTips returns at that moment, and they are not looked
        /// up again.
        /// </summary>
        public static CompleteString Instance
        {
            get
            {
                if (mInstance == null)
                    mInstance = new CompleteString();
                return mInstance;
            }
        }
        /// <summary>
        /// These key fields are public and writable. Assigning one on the shared instance changes
        /// it for every caller that reads it afterwards, not just for the caller that assigned it.
        /// </summary>
        public string jsonkey_MallBuy = "mb";
        public string jsonKey_ClothEffectReplace = "cr";
        public string jsonKey_ClothEffectLevelUp = "cu";
        public string jsonKey_MagicArrayGold = "mg";
        public string jsonKey_MagicArrayMCoin = "mm";
        public string jsonKey_MagicLamp_BuyVit = "mlbv";						// 灵火巅峰之战:购买体力次数
        public string jsonKey_MagicLamp_PlayMainlineParlose = "mlpmp";			// 灵火巅峰之战:挑战关卡失败
        public string jsonKey_MagicLamp_PlayThemeParlose = "mlptp";				// 灵火巅峰之战:挑战地图失败
        public string jsonKey_MagicLamp_Dust = "mlr";							// 灵火巅峰之战:积分, 暂时无用
        public string jsonKey_MagicLampGetDust = "mlgd";						// 灵火巅峰之战:获取灵火,总和
        public string jsonKey_MagicLampCostDust = "mlcd";						// 灵火巅峰之战:消耗灵火,总和
        public string jsonKey_MagicLamp_BuyTenChallenge = "mlbtc";				// 灵火巅峰之战:购买10次挑战次数
        public string jsonKey_MagicLampTenChallenge = "mltc";					// 灵火巅峰之战:挑战10次
        public string jsonKey_MagicLampCostVit = "mlcv";							// 灵火巅峰之战:消耗体力
        public string jsonKey_FairyLand = "fl";									// 神仙境世界: 游戏总次数
        public string jsonKey_FairyBuyCount = "bc";								// 神仙境世界: 购买次数
        public string jsonKey_FairyPassStage = "ps";                            // 神仙境世界: 当前是否在Boss关外的关卡
        public string jsonKey_DanceGroupMoneyFire = "mf";                       // 舞团繁荣等级;上个繁荣等级使用的舞团货币
        public string jsonKey_DanceGroupMBFire = "mbf";                         // 舞团繁荣等级;上个繁荣等级使用的金钱

        // cs_
        public string cs_MinLevel = SystemTips.GetTipsContent("Quest_cs_MinLevel");
        /// <summary>
        /// Like every cs_ field, this is a display text fetched by key once, when Instance first
        /// builds the object. Texts that GetCompleteString passes to string.Format may only use
        /// placeholders for which the call supplies arguments; otherwise string.Format throws
        /// FormatException.
        /// </summary>
        public string cs_VipLevel = SystemTips.GetTipsContent("Quest_cs_VipLevel");
        public string cs_FriendCount = SystemTips.GetTipsContent("Quest_cs_FriendCount");
        public string cs_Intimacy = SystemTips.GetTipsContent("Quest_cs_Intimacy");
        public string cs_HasDanceGroup = SystemTips.GetTipsContent("Quest_cs_HasDanceGroup");
        public string cs_Contribution = SystemTips.GetTipsContent("Quest_cs_Contribution");
        public string cs_TotalContribution = SystemTips.GetTipsContent("Quest_cs_TotalContribution");
        public string cs_TotalHonor = SystemTips.GetTipsContent("Quest_cs_TotalHonor");
        public string cs_OpenWeb = SystemTips.GetTipsContent("Quest_cs_OpenWeb");
        public string cs_OpenComponent = SystemTips.GetTipsContent("Quest_cs_OpenComponent");
        public string cs_UseFunction = SystemTips.GetTipsContent("Quest_cs_UseFunction");
        public string cs_UseMusic = SystemTips.GetTipsContent("Quest_cs_UseMusic");
        public string cs_Lover = SystemTips.GetTipsContent("Quest_cs_Lover");
        public string cs_Married = SystemTips.GetTipsContent("Quest_cs_Married");
        public string cs_UseCloth = SystemTips.GetTipsContent("Quest_cs_UseCloth");
        public string cs_HasItems = SystemTips.GetTipsContent("Quest_cs_HasItem");
        public string cs_UseItem = SystemTips.GetTipsContent("Quest_cs_UseItem");
        public string cs_ObtainItem = SystemTips.GetTipsContent("Quest_cs_ObtainItem");
        public string cs_MusicPre = string.Empty;
        public string cs_MusicName = SystemTips.GetTipsContent("Quest_cs_MusicName");
        public string cs_Item = SystemTips.GetTipsContent("Quest_cs_Item");
        public string cs_MatchMusicEnd = SystemTips.GetTipsContent("Quest_cs_MatchMusicEnd");
        public string cs_Magiclamp = SystemTips.GetTipsContent("Quest_cs_Magiclamp");
        public string cs_BuyItemPre = SystemTips.GetTipsContent("Quest_cs_BuyItemPre");
        public string cs_BuyItemCloth = SystemTips.GetTipsContent("Quest_cs_BuyItemCloth");
        public string cs_BuyItemProp = SystemTips.GetTipsContent("Quest_cs_BuyItemProp");
        public string cs_ClothEffectReplace = SystemTips.GetTipsContent("Quest_cs_ClothEffectReplaceSuc");
        public string cs_ClothEffectLevelUp = SystemTips.GetTipsContent("Quest_cs_ClothEffectLevelUpSuc");
        public string cs_MagicArrayGold = SystemTips.GetTipsContent("Quest_cs_MagicArrayGold");
        public string cs_MagicArrayMCoin = SystemTips.GetTipsContent("Quest_cs_MagicArrayMCoin");
        public string cs_MusicScene = SystemTips.GetTipsContent("Quest_cs_MusicScene");
        public string cs_MusicDiff = SystemTips.GetTipsContent("Quest_cs_MusicDiff");
        public string cs_MusicModel = SystemTips.GetTipsContent("Quest_cs_MusicModel");
        public string cs_MusicPlayerCount = SystemTips.GetTipsContent("Quest_cs_MusicPlayerCount");
        public string cs_MusicFriendCount = SystemTips.GetTipsContent("Quest_cs_MusicFriendCount");
        public string cs_MusicGroupCount = SystemTips.GetTipsContent("Quest_cs_MusicGroupCount");
        public string cs_MusicRank = SystemTips.GetTipsContent("Quest_cs_MusicRank");
        public string cs_MusicScore = SystemTips.GetTipsContent("Quest_cs_MusicScore");
        public string cs_MusicPerfect = SystemTips.GetTipsContent("Quest_cs_MusicPerfect");
        public string cs_MusicConPerfect = SystemTips.GetTipsContent("Quest_cs_MusicConPerfect");
        public string cs_MusicCombo = SystemTips.GetTipsContent("Quest_cs_MusicCombo");
        public string cs_MusicMissMax = SystemTips.GetTipsContent("Quest_cs_MusicMissMax");
        public string cs_MusicHasLover = SystemTips.GetTipsContent("Quest_cs_MusicHasLover");
        public string cs_MusicEvalLevel = SystemTips.GetTipsContent("Quest_cs_MusicEvalLevel");
        public string cs_MusicFree = SystemTips.GetTipsContent("Quest_cs_MusicFree");
        public string cs_MusicTeam = SystemTips.GetTipsContent("Quest_cs_MusicTeam");
        public string cs_HeartBeatMode = SystemTips.GetTipsContent("All_HeartBeatMode");
        public string cs_RhythmMode = SystemTips.GetTipsContent("All_RhythmMode");
        public string cs_OsuMode = SystemTips.GetTipsContent("All_OsuMode");
        public string cs_TraditionMode = SystemTips.GetTipsContent("All_TraditionMode");
        public string cs_TaikoMode = SystemTips.GetTipsContent("All_TaikoMode");
        public string cs_Audition = SystemTips.GetTipsContent("All_AuditionMode");
        public string cs_Rainbow = SystemTips.GetTipsContent("All_RainbowMode");
        public string cs_SuperOsu = SystemTips.GetTipsContent("All_SuperOsuMode");
        public string cs_LevelEasy = SystemTips.GetTipsContent("Quest_Tip23");
        public string cs_LevelNormal = SystemTips.GetTipsContent("Quest_Tip24");
        public string cs_LevelHard = SystemTips.GetTipsContent("Quest_Tip25");
        public string cs_End = SystemTips.GetTipsContent("Quest_cs_End");
        public string cs_EndAll = SystemTips.GetTipsContent("Quest_cs_EndAll");
        public string cs_SceneLvYinShengYan = SystemTips.GetTipsContent("Quest_cs_SceneLvYinShengYan");
        public string cs_SceneShanYaoWuTai = SystemTips.GetTipsContent("Quest_cs_SceneShanYaoWuTai");
        public string cs_SceneMengHuanShaTan = SystemTips.GetTipsContent("Quest_cs_SceneMengHuanShaTan");
        public string cs_SceneAiLianXingChen = SystemTips.GetTipsContent("Quest_cs_SceneAiLianXingChen");
        public string cs_SceneXingGuangLianYu = SystemTips.GetTipsContent("Quest_cs_SceneXingGuangLianYu");
        public string cs_SceneWuYeQiuChang = SystemTips.GetTipsContent("Quest_cs_SceneWuYeQiuChang");
        public string cs_SceneMengMengJinBi = SystemTips.GetTipsContent("Quest_cs_SceneMengMengJinBi");
        public string cs_SceneShengDanZhiYe = SystemTips.GetTipsContent("Quest_cs_SceneShengDanZhiYe");
        public string cs_MusicAny = SystemTips.GetTipsContent("Quest_Tip11");
        public string cs_RewardExp = SystemTips.GetTipsContent("Quest_cs_RewardExp");
        public string cs_RewardMoney = SystemTips.GetTipsContent("Quest_cs_RewardMoney");
        public string cs_RewardHonor = SystemTips.GetTipsContent("Quest_cs_RewardHonor");
        public string cs_RewardContribution = SystemTips.GetTipsContent("Quest_cs_RewardContribution");
        public string cs_RewardVip = SystemTips.GetTipsContent("Quest_cs_RewardVip");
        public string cs_RewardIntimacy = SystemTips.GetTipsContent("Quest_cs_RewardIntimacy");
        public string cs_RewardBindMCoin = SystemTips.GetTipsContent("Quest_cs_RewardBindMCoin");
        public string cs_FashionValueCount = SystemTips.GetTipsContent("Quest_cs_FashionValueCount");
        public string cs_LanternChallenge = SystemTips.GetTipsContent("Quest_cs_LanternChallenge");
        public string cs_LanternBuyVit = SystemTips.GetTipsContent("Quest_cs_LanternBuyVit");
        public string cs_LanternCostVit = SystemTips.GetTipsContent("Quest_cs_LanternCostVit");
        public string cs_LanternGetVit = SystemTips.GetTipsContent("Quest_cs_LanternGetVit");
        public string cs_UnlockLanternLevel = SystemTips.GetTipsContent("Quest_cs_UnlockLanternLevel");
        public string cs_UnlockShop = SystemTips.GetTipsContent("Quest_cs_UnlockShop");
        public string cs_PassMainlineParlose = SystemTips.GetTipsContent("Quest_cs_PassMainlineParlose");			// 灵火巅峰之战:挑战关卡失败
        public string cs_PlayMainlineParlose = SystemTips.GetTipsContent("Quest_cs_PlayMainlineParlose");			// 灵火巅峰之战:挑战关卡失败
        public string cs_PassThemeParlose = SystemTips.GetTipsContent("Quest_cs_PassThemeParlose");					// 灵火巅峰之战:挑战地图失败
        public string cs_PlayThemeParlose = SystemTips.GetTipsContent("Quest_cs_PlayThemeParlose");					// 灵火巅峰之战:挑战地图失败
        public string cs_RubMagicLamp = SystemTips.GetTipsContent("Quest_cs_RubMagicLamp");							// 灵火巅峰之战:搓灯次数
        public string cs_LanternGetDust = SystemTips.GetTipsContent("Quest_cs_LanternGetDust");						// 灵火巅峰之战:获取热度,总和
        public string cs_LanternCostDust = SystemTips.GetTipsContent("Quest_cs_LanternCostDust");						// 灵火巅峰之战:消耗热度,总和
        public string cs_LanternBuyTenTimes = SystemTips.GetTipsContent("Quest_cs_LanternBuyTenTimes");				// 灵火巅峰之战:购买10次挑战次数
        public string cs_LanternUseTenTimes = SystemTips.GetTipsContent("Quest_cs_LanternUseTenTimes");				// 灵火巅峰之战:挑战10次
        public string cs_LanternPassBossLevel = SystemTips.GetTipsContent("Quest_cs_LanternPassBossLevel");			// 灵火巅峰之战:拥有出战卡牌属性
        public string cs_LanternHasItems = SystemTips.GetTipsContent("Quest_cs_LanternHasItems");                   // 灵火巅峰之战:拥有装备/道具
        public string cs_LanternBuyItems = SystemTips.GetTipsContent("Quest_cs_LanternBuyItems");                   // 灵火巅峰之战:购买装备/道具
        public string cs_LanternGetItems = SystemTips.GetTipsContent("Quest_cs_LanternGetItems");                   // 灵火巅峰之战:获得装备/道具
        public string cs_LanternUseItems =SystemTips.GetTipsContent("Quest_cs_LanternUseItems");                    // 灵火巅峰之战:使用装备/道具
        public string cs_LanternGetFashionValueCount =SystemTips.GetTipsContent("Quest_cs_LanternGetFashionValueCount"); // 灵火巅峰之战:当前次数内获得时尚度
        public string cs_LanternPlayCount = SystemTips.GetTipsContent("Quest_cs_LanternPlayCount");					// 灵火巅峰之战:游戏次数
		public string cs_LanternGetWishStar = SystemTips.GetTipsContent("Quest_cs_LanternGetWishStar");				// 灵火巅峰之战:获得指定心愿星次数
		public string cs_LanternOwnWishStar = SystemTips.GetTipsContent("Quest_cs_LanternOwnWishStar");				// 灵火巅峰之战:现拥有心愿星最小值

        public string cs_FairyLand = SystemTips.GetTipsContent("Quest_cs_FairyLand");                               // 神仙境世界: 游戏总次数
        public string cs_FairyBuyCount = SystemTips.GetTipsContent("Quest_cs_FairyBuyCount");                       // 神仙境世界: 购买次数
        public string cs_FairyPassStage = SystemTips.GetTipsContent("Quest_cs_FairyPassStage");                     // 神仙境世界: 通关Boss关外的关卡
        public string cs_FairyDanceGroupMoneyFire = SystemTips.GetTipsContent("Quest_cs_DanceGroupMoneyFire");      // 舞团繁荣等级;上个繁荣等级使用的舞团贡献
        public string cs_FairyDanceGroupMBFire = SystemTips.GetTipsContent("Quest_cs_DanceGroupMBFire");            // 舞团繁荣等级;上个繁荣等级使用的魔币
    }

    /// <summary>
    /// Base for one quest completion condition. The defaults are: type None, Load reads nothing,
    /// Value throws NotImplementedException on get and set, and the text is empty. A subclass that
    /// carries data must override Load to consume exactly its own bytes. Conditions sit back to
    /// back in one stream, and the next reader starts where this one stopped.
    /// </summary>
    public abstract class IQuestComplete
    {
        protected IQuestComplete()
        {
        }

        public virtual Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_None;
            }
        }

        public virtual void Load(XQFileStream xFs)
        {
        }

        /// <summary>
        /// Writes the payload in Load's layout; the default writes nothing.
        /// </summary>
        public virtual void Save(XQFileStream xFs)
        {
        }

        /// <summary>
        /// Untyped access to the condition's data. Each override in this file unboxes straight to
        /// its own field type, so callers must box exactly that type.
        /// </summary>
        public virtual object Value
        {
            set { throw new System.NotImplementedException(); }
            get { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// The overrides in this file ignore the quest argument and format only their own stored
        /// field.
        /// </summary>
        public virtual string GetCompleteString(QuestItem item)
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// A condition made of many item entries, each created by QuestCompleteFactory for
    /// Quest_Complete_Item. Entries are expected to be QuestCompleteItem so that
    /// GetCompleteByItemID and the Value setter can match them by item ID.
    /// </summary>
    public class QuestCompleteItemBase : IQuestComplete
    {
        /// <summary>
        /// Order follows the stream in Load, followed by any entries the Value setter appends.
        /// Nothing in this class clears the list, so a second Load appends to the entries already
        /// present.
        /// </summary>
        private List<IQuestComplete> m_Items = new List<IQuestComplete>();

        public QuestCompleteItemBase()
        {
        }

        /// <summary>
        /// This base reports Music_Complete_None. Each subclass below overrides it with its own
        /// type.
        /// </summary>
        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Music_Complete_None;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // Reads a ushort entry count from 0 to 65535, then lets each new entry read its own
            // payload in turn. With a count of 0 nothing more is consumed and the list is
            // unchanged.
            ushort count = xFs.ReadUShort();
            for (ushort i = 0; i < count; i++)
            {
                IQuestComplete questComplete = QuestCompleteFactory.Instance.Create(Quest_Complete_Type.Quest_Complete_Item);
                if (questComplete != null)
                {
                    questComplete.Load(xFs);
                    m_Items.Add(questComplete);
                }
            }
        }

        public List<IQuestComplete> Items
        {
            get
            {
                return m_Items;
            }
        }

        /// <summary>
        /// Linear scan that returns the first QuestCompleteItem whose Item.ItemID equals id. It
        /// returns null when the list is empty or nothing matches. Entries of any other type are
        /// logged and passed over, never returned.
        /// </summary>
        public QuestCompleteItem GetCompleteByItemID(uint id)
        {
            int count = m_Items.Count;
            QuestCompleteItem completeItem = null;
            for (int i = 0; i < count; i++)
            {
                completeItem = m_Items[i] as QuestCompleteItem;
                if (completeItem != null)
				{
					if (completeItem.Item.ItemID == id)
					{
						return completeItem;
					}
				}
				else
				{
					Debug.LogError("Quest GetCompleteByItemID failed.QuestCompleteItem can not be null.");
				}
            }

            return null;
        }

        public override object Value
        {
            get
            {
                // Returns the live m_Items list, not a copy, so changes made through the returned
                // list show up in this condition.
                return Items;
            }
            set
            {
                // Anything other than a List<CQuestItem>, including null, is ignored without a log
                // message.
                List<CQuestItem> items = value as List<CQuestItem>;
                if (items == null)
                {
                    return;
                }

                // Merges rather than replaces. A matching ItemID gets the new CQuestItem, an
                // unmatched ID gets a new entry appended, and entries absent from the input stay.
                // Example: entries 5 and 7 with input 7, 9 leave 5 untouched, give 7 the new item,
                // and append 9. An input of 9, 9 appends once and then overwrites that entry, so
                // the last one wins.
                int count = items.Count;
                QuestCompleteItem temp = null;
                for (int i = 0; i < count; i++)
                {
                    CQuestItem item = items[i];
                    if (item != null)
					{
						temp = GetCompleteByItemID(item.ItemID);
						if (temp != null)
						{
							temp.Item = item;
						}
						else
						{
							// The direct cast throws InvalidCastException if the factory returns
							// anything but a QuestCompleteItem for this type. Only a null result
							// is tolerated.
							temp = (QuestCompleteItem)QuestCompleteFactory.Instance.Create(Quest_Complete_Type.Quest_Complete_Item);
							if (temp != null)
							{
								temp.Item = item;
								m_Items.Add(temp);
							}
						}
					}
					else
					{
						// A null entry is logged and skipped, and the remaining items are still
						// merged.
						Debug.LogError("QuestCompleteItemBase Value failed.CQuestItem can not be null.");
						continue;
					}
                }
            }
        }
    }

    /// <summary>
    /// Inherits the item list, stream layout, lookup and merge unchanged, and keeps the empty
    /// GetCompleteString from IQuestComplete. Only CompleteType differs.
    /// </summary>
    public class QuestCompleteUseCloth : QuestCompleteItemBase
    {
        public QuestCompleteUseCloth()
        {
        }

        /// <summary>
        /// Static method returning a fresh instance typed as IQuestComplete, which is the shape a
        /// creation delegate needs. Each subclass below has the same pattern.
        /// </summary>
        public static IQuestComplete Create()
        {
            return new QuestCompleteUseCloth();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_UseCloth;
            }
        }
    }

    /// <summary>
    /// Same behaviour as QuestCompleteItemBase, reporting Quest_Complete_UseItem.
    /// </summary>
    public class QuestCompleteUseItem : QuestCompleteItemBase
    {
        public QuestCompleteUseItem()
        {
        }

        public static IQuestComplete Create()
        {
            return new QuestCompleteUseItem();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_UseItem;
            }
        }        
    }

    /// <summary>
    /// Same behaviour as QuestCompleteItemBase, reporting Quest_Complete_ObtainItem.
    /// </summary>
    public class QuestCompleteObtainItem : QuestCompleteItemBase
    {
        public QuestCompleteObtainItem()
        {
        }

        public static IQuestComplete Create()
        {
            return new QuestCompleteObtainItem();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_ObtainItem;
            }
        }
    }

    /// <summary>
    /// Same behaviour as QuestCompleteItemBase, reporting Quest_Complete_HasItems.
    /// </summary>
    public class QuestCompleteHasItems : QuestCompleteItemBase
    {
        public QuestCompleteHasItems()
        {
        }

        public static IQuestComplete Create()
        {
            return new QuestCompleteHasItems();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_HasItems;
            }
        }
    }

    /// <summary>
    /// Holds a minimum level stored as a ushort.
    /// </summary>
    public class QuestCompleteLevel : IQuestComplete
    {
        private ushort m_Level;
        public QuestCompleteLevel()
        {
        }

        public static IQuestComplete Create()
        {
            return new QuestCompleteLevel();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_Level;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // Consumes one ushort, the whole payload of this condition.
            xFs.ReadUShort(ref m_Level);
        }

        public override string GetCompleteString(QuestItem item)
        {
            // The level is format argument {0}. For example, a loaded level of 30 fills the first
            // placeholder of cs_MinLevel with 30.
            return string.Format(CompleteString.Instance.cs_MinLevel, m_Level);
        }

        public override object Value
        {
            set
            {
                // Unboxing needs exactly a boxed ushort. Value = (ushort)30 works, while Value =
                // 30 boxes an int and throws InvalidCastException.
                m_Level = (ushort)value;
            }
            get
            {
                return m_Level;
            }
        }     
    }

    /// <summary>
    /// Holds a friend count. The typed FriendCount and the untyped Value both read and write
    /// m_FriendCount. No text override exists, so the requirement line is empty.
    /// </summary>
    public class QuestCompleteFriendCount : IQuestComplete
    {
        private ushort m_FriendCount;
        public QuestCompleteFriendCount()
        {
        }

        public static IQuestComplete Create()
        {
            return new QuestCompleteFriendCount();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_FriendCount;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUShort(ref m_FriendCount);
        }

        public ushort FriendCount
        {
            get
            {
                return m_FriendCount;
            }
            set
            {
                m_FriendCount = value;
            }
        }

        public override object Value
        {
            set
            {
                // Needs a boxed ushort, as in QuestCompleteLevel; a boxed int throws
                // InvalidCastException.
                m_FriendCount = (ushort)value;
            }
            get
            {
                return m_FriendCount;
            }
        }     
    }

    public class QuestCompleteVipLevel : IQuestComplete
    {
        private ushort m_VipLevel;
        public QuestCompleteVipLevel()
        {
        }

        public static IQuestComplete Create()
        {
            return new QuestCompleteVipLevel();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_VipLevel;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadUShort(ref m_VipLevel);
        }

        public override string GetCompleteString(QuestItem item)
        {
            // The VIP level is format argument {0} of cs_VipLevel.
            return string.Format(CompleteString.Instance.cs_VipLevel, m_VipLevel);
        }

        public override object Value
        {
            set
            {
                // Needs a boxed ushort exactly.
                m_VipLevel = (ushort)value;
            }
            get
            {
                return m_VipLevel;
            }
        }
    }

    public class QuestCompleteHasLover : IQuestComplete
    {
        private bool m_HasLover;
        public QuestCompleteHasLover()
        {
        }

        public static IQuestComplete Create()
        {
            return new QuestCompleteHasLover();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_HasLover;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // Consumes one bool as the whole payload.
            xFs.ReadBool(ref m_HasLover);
        }

        public override string GetCompleteString(QuestItem item)
        {
            // The flag is not used in the text. Because the argument array is empty, cs_Lover must
            // contain no {n} placeholder, or string.Format throws FormatException.
            return string.Format(CompleteString.Instance.cs_Lover, new object[] { });
        }

        /// <summary>
        /// Typed view of the same field that Value reads and writes.
        /// </summary>
        public bool HasLover
        {
            get
            {
                return m_HasLover;
            }
            set
            {
                m_HasLover = value;
            }
        }

        public override object Value
        {
            set
            {
                // Needs a boxed bool.
                m_HasLover = (bool)value;
            }
            get
            {
                return m_HasLover;
            }
        }
    }

    public class QuestCompleteHasMarried : IQuestComplete
    {
        private bool m_HasMarried;
        public QuestCompleteHasMarried()
        {
        }

        public static IQuestComplete Create()
        {
            return new QuestCompleteHasMarried();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_HasMarried;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadBool(ref m_HasMarried);
        }

        public override string GetCompleteString(QuestItem item)
        {
            // As with HasLover, the flag is left out and cs_Married must contain no {n}
            // placeholder.
            return string.Format(CompleteString.Instance.cs_Married, new object[] { });
        }

        public bool HasMarried
        {
            get
            {
                return m_HasMarried;
            }
            set
            {
                m_HasMarried = value;
            }
        }

        public override object Value
        {
            set
            {
                // Needs a boxed bool.
                m_HasMarried = (bool)value;
            }
            get
            {
                return m_HasMarried;
            }
        }
    }

    public class QuestCompleteIntimacy : IQuestComplete
    {
        private int m_nIntimacy;
        public QuestCompleteIntimacy()
        {
        }

        public static IQuestComplete Create()
        {
            return new QuestCompleteIntimacy();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_Intimacy;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // Consumes one int, so this payload is read with ReadInt rather than the ushort reads
            // used by the level-style conditions.
            xFs.ReadInt(ref m_nIntimacy);
        }

        public override string GetCompleteString(QuestItem item)
        {
            return string.Format(CompleteString.Instance.cs_Intimacy, m_nIntimacy);
        }

        public override object Value
        {
            set
            {
                // Needs a boxed int. A boxed long or ushort throws InvalidCastException even when
                // the number fits.
                m_nIntimacy = (int)value;
            }
            get
            {
                return m_nIntimacy;
            }
        }
    }

    public class QuestCompleteHasDanceGroup : IQuestComplete
    {
        private bool m_bHasDanceGroup;
        public QuestCompleteHasDanceGroup()
        {
        }

        public static IQuestComplete Create()
        {
            return new QuestCompleteHasDanceGroup();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_HasDanceGroup;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            xFs.ReadBool(ref m_bHasDanceGroup);
        }

        public override string GetCompleteString(QuestItem item)
        {
            // Returns the text without string.Format, so any braces in cs_HasDanceGroup appear
            // literally and the stored flag has no effect on it.
            return CompleteString.Instance.cs_HasDanceGroup;
        }

        public override object Value
        {
            set
            {
                m_bHasDanceGroup = (bool)value;
            }
            get
            {
                return m_bHasDanceGroup;
            }
        }
    }
    public class QuestCompleteDanceGroupContribution : IQuestComplete
    {
        private int m_Condition;
        public QuestCompleteDanceGroupContribution()
        {
        }

        public static IQuestComplete Create()
        {
            return new QuestCompleteDanceGroupContribution();
        }

        public override Quest_Complete_Type CompleteType
        {
            get
            {
                return Quest_Complete_Type.Quest_Complete_DanceGroupContribution;
            }
        }

        public override void Load(XQFileStream xFs)
        {
            // Consumes one int as the required contribution.
            xFs.ReadInt(ref m_Condition);
        }

        public override string GetCompleteString(QuestItem item)
        {
            // The contribution is format argument {0} of cs_Contribution.
            return string.Format(CompleteString.Instance.cs_Contribution, m_Condition);
        }

        public override object Value
        {
            set
            {
                // Needs a boxed int.
                m_Condition = (int)value;
            }
            get
            {
                return m_Condition;
            }
        }
    }
}
