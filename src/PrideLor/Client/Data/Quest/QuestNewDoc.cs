/*
 * Loads quests in the newer binary layout and offers typed lookups on them. CQuestDocNew.Load
 * reads a base info block, then four counted sections (conditions, completion goals, rewards,
 * destroy rules), with one object per entry built by a factory from a type code. When the quest
 * type is 4, a guide block follows. Completion goals and rewards are kept in dictionaries keyed by
 * type, and helper methods query them by type and cast the result. CQuestDocNewBaseInfo can also
 * be filled from an older CQuestDoc, and CQuestMan reads a whole table of older records once.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Data.Quest
{
    /// <summary>
    /// The fixed header of a newer-format quest, filled either by Load from the stream or by
    /// LoadFromDoc from an older CQuestDoc.
    /// </summary>
    public class CQuestDocNewBaseInfo
    {
        public CQuestDocNewBaseInfo()
        {
        }

        /// <summary>
        /// Strings here are read with ReadString with no length argument, unlike the older reader.
        /// The field order must match the stream exactly.
        /// </summary>
        public void Load(XQFileStream xFs)
        {
            ID = xFs.ReadUShort();
            Name = xFs.ReadString();
            GroupID = xFs.ReadUShort();
            CompleteTimes = xFs.ReadInt();
            QuestTarget = xFs.ReadShort();
            TimeType = xFs.ReadByte();
            StartTime = xFs.ReadUInt();
            EndTime = xFs.ReadUInt();
            LastTime = xFs.ReadUInt();
            QuestType = xFs.ReadByte();
            // The byte is read and thrown away so that QuestLevel and the fields after it are read
            // from the right place.
            xFs.ReadByte();        // 任务完成类型.
            QuestLevel = xFs.ReadByte();
            DayTimes = xFs.ReadUShort();
            Description = xFs.ReadString();
        }

        public UInt16 ID
        {
            get;
            set;
        }
        public String Name
        {
            get;
            set;
        }
        public UInt16 GroupID
        {
            get;
            set;
        }
        public Int32 CompleteTimes
        {
            get;
            set;
        }
        public Int16 QuestTarget
        {
            get;
            set;
        }
        public byte TimeType
        {
            get;
            set;
        }
        public UInt32 StartTime
        {
            get;
            set;
        }
        public UInt32 EndTime
        {
            get;
            set;
        }
        public UInt32 LastTime
        {
            get;
            set;
        }
        public String Description
        {
            get;
            set;
        }		
        public Byte QuestType
        {
            get;
            set;
        }
        public byte QuestLevel
        {
            get;
            set;
        }
        /// <summary>
        /// Neither Load nor LoadFromDoc assigns RoundType or MaxRoundCount, so both keep their
        /// defaults unless set from outside.
        /// </summary>
        public eQuestRoundType RoundType
        {
            get;
            set;
        }
        public int MaxRoundCount
        {
            get;
            set;
        }

        /// <summary>
        /// Defaults to 1. LoadFromDoc does not touch it, so converted older quests keep 1.
        /// </summary>
        private UInt16 m_DayTimes = 1;
        public UInt16 DayTimes
        {
            get { return m_DayTimes; }
            set { m_DayTimes = value; }
        }

        /// <summary>
        /// Copies the matching fields from an older record. TimeType takes the weekday requirement
        /// and LastTime takes the completion time limit. QuestLevel, DayTimes and the round fields
        /// are left as they are.
        /// </summary>
        public void LoadFromDoc(CQuestDoc doc)
        {
            ID = doc.QuestID;
            Name = doc.QuestName;
            GroupID = doc.GroupID;
            // Widening from Int16 keeps the sign, so the older default of -1 stays -1.
            CompleteTimes = doc.CompleteTimes;
            QuestTarget = doc.QuestTarget;
            TimeType = doc.NeedWeekDay;
            StartTime = doc.BeginTime;
            EndTime = doc.EndTime;
            LastTime = doc.LimitCompleteTime;
            Description = doc.Desccription;
            QuestType = doc.Type;
        }
    }

    /// <summary>
    /// Guide data for a quest. The constructor sets it and Load reads it only for quests whose type
    /// is 4.
    /// </summary>
    public class CQuestDocGuide
    {
        /// <summary>
        /// QuestID comes only from this argument and is never read from the stream. The other
        /// fields start at zero, false or empty so they have values before Load.
        /// </summary>
        public CQuestDocGuide(UInt16 nQuestID)
        {
            QuestID = nQuestID;
            GuideAction = 0;
            GuideParam = 0;
            GuideParam2 = string.Empty;
            GuideStep = 0;
            GuideIsForce = false;
            GuideTips = String.Empty;
            GuideStartNPCImage = String.Empty;
            GuideStartNPCContent = String.Empty;
            GuideEndNPCImage = String.Empty;
            GuideEndNPCContent = String.Empty;
        }

        /// <summary>
        /// Reads the guide fields in stream order. The flag is read with ReadBoolEx and the tips
        /// and NPC image and content fields as strings.
        /// </summary>
        public void Load(XQFileStream xFs)
        {
            // Quest Guide Handling
            GuideStep = xFs.ReadUShort();
            GuideAction = xFs.ReadUShort();
            GuideParam = xFs.ReadInt();
            GuideParam2 = xFs.ReadString();
            GuideIsForce = xFs.ReadBoolEx();
            GuideTips = xFs.ReadString();
            GuideStartNPCImage = xFs.ReadString();
            GuideStartNPCContent = xFs.ReadString();
            GuideEndNPCImage = xFs.ReadString();
            GuideEndNPCContent = xFs.ReadString();
        }

        // Quest Guide Handling
        public UInt16 QuestID
        {
            get;
            set;
        }
        public UInt16 GuideStep
        {
            get;
            set;
        }
        public UInt16 GuideAction
        {
            get;
            set;
        }
        public Int32 GuideParam
        {
            get;
            set;
        }
        public String GuideParam2
        {
            get;
            set;
        }
        public Boolean GuideIsForce
        {
            get;
            set;
        }
        public String GuideTips
        {
            get;
            set;
        }
        public String GuideStartNPCImage
        {
            get;
            set;
        }
        public String GuideStartNPCContent
        {
            get;
            set;
        }
        public String GuideEndNPCImage
        {
            get;
            set;
        }
        public String GuideEndNPCContent
        {
            get;
            set;
        }
    }

    /// <summary>
    /// A full newer-format quest: base info, optional guide, and completion goals and rewards keyed
    /// by type. It is filled by Load and queried through the Get methods.
    /// </summary>
    public class CQuestDocNew
    {
        // Quest base info.
        private CQuestDocNewBaseInfo m_BaseInfo = new CQuestDocNewBaseInfo();
        public CQuestDocNewBaseInfo BaseInfo
        {
            get { return m_BaseInfo; }
            set { m_BaseInfo = value; }
        }
        /// <summary>
        /// Stays null unless Load finds a quest type of 4, so callers must check for null before
        /// using it.
        /// </summary>
        private CQuestDocGuide m_Guide = null;
        public CQuestDocGuide Guide
        {
            get { return m_Guide; }
            set { m_Guide = value; }
        }
        // 完成条件.
        private Dictionary<Quest_Complete_Type, IQuestComplete> m_Complete = new Dictionary<Quest_Complete_Type, IQuestComplete>();
        /// <summary>
        /// Read-only access to the live dictionary. Load adds to it and never clears it, so calling
        /// Load twice would keep the earlier entries.
        /// </summary>
        public Dictionary<Quest_Complete_Type, IQuestComplete> Complete
        {
            get { return m_Complete; }
        }
		
        // 任务奖励.
        private Dictionary<Quest_Reward_Type, IQuestReward> m_Reward = new Dictionary<Quest_Reward_Type, IQuestReward>();

        /// <summary>
        /// Each section is a 16-bit count followed by entries. Each entry is a 16-bit type code and
        /// then a payload that the created object reads itself. The sections must be read in this
        /// order: base info, conditions, completion goals, rewards, destroy rules, then the guide.
        /// </summary>
        public void Load(XQFileStream xFs)
        {
            m_BaseInfo.Load(xFs);

            UInt16 nQuestCondCount = xFs.ReadUShort();
            UInt16 nQuestCondType = 0;
            for (UInt16 i = 0; i < nQuestCondCount; ++i)
            {
                nQuestCondType = xFs.ReadUShort();				
                // Only the low byte of the code picks the enum value. For example, 0x0105 (261)
                // becomes 5.
                Quest_Condition_Type eCondType = (Quest_Condition_Type)( (Byte)nQuestCondType );

				// Each condition object reads its payload from the stream here.
				IQuestCondition questCond = QuestConditionFactory.Instance.Create(eCondType);
				if (questCond != null)
				{
					questCond.Load(xFs);
				}
            }

            nQuestCondCount = xFs.ReadUShort();
            for (UInt16 i = 0; i < nQuestCondCount; ++i)
            {
				nQuestCondType = xFs.ReadUShort();
				Quest_Complete_Type eCompType = (Quest_Complete_Type)((Byte)nQuestCondType);
                
				IQuestComplete complete = QuestCompleteFactory.Instance.Create(eCompType);
				if (complete != null)
				{
					complete.Load(xFs);
					// On a duplicate type, the first entry is kept and the later one is logged and
					// dropped. Its payload has already been read, so the stream stays in step.
					if (!m_Complete.ContainsKey(eCompType))
					{
						m_Complete.Add(eCompType, complete);
					}
					else
					{
						string strTem = string.Format("Duplicate quest Quest_Complete_Type ,quest id is : {0},Quest_Complete_Type is {1} ", m_BaseInfo.ID, eCompType.ToString());
						Debug.LogError(strTem);
					}
				}
            }

            // Rewards follow the same rules as completion goals: the low byte is the type, and the
            // first entry of each type is kept.
            nQuestCondCount = xFs.ReadUShort();
            for (UInt16 i = 0; i < nQuestCondCount; ++i)
            {
				nQuestCondType = xFs.ReadUShort();
				Quest_Reward_Type eRewardType = (Quest_Reward_Type)((Byte)nQuestCondType);
				IQuestReward reward = QuestRewardFactory.Instance.Create(eRewardType);
				if (reward != null)
				{
					reward.Load(xFs);
					if (!m_Reward.ContainsKey(eRewardType))
					{
						m_Reward.Add(eRewardType, reward);
					}
					else
					{
                        string strTem = string.Format("Duplicate quest Quest_Reward_Type ,quest id is : {0},Quest_Complete_Type is {1} ", m_BaseInfo.ID, eRewardType.ToString());
                        Debug.LogError(strTem);
					}
				}
            }

			nQuestCondCount = xFs.ReadUShort();
			for (UInt16 i = 0; i < nQuestCondCount; ++i)
			{
				nQuestCondType = xFs.ReadUShort();
				Quest_Destroy_Type eDestroyType = (Quest_Destroy_Type)((Byte)nQuestCondType);
				// Destroy rules are made by a static Create on IQuestDestroy rather than a factory
				// singleton, and each one reads its own payload.
				IQuestDestroy destroy = IQuestDestroy.Create(eDestroyType);
				if (destroy != null)
				{
					destroy.Load(xFs);
				}
			}

            // Only quests with QuestType 4 have a guide block after the destroy rules. For any
            // other type the stream ends for this quest after the destroy rules.
            if (m_BaseInfo.QuestType == 4)
            {
				m_Guide = new CQuestDocGuide(m_BaseInfo.ID);
                m_Guide.Load(xFs);
            }
        }

        /// <summary>
        /// Returns null when no completion goal of this type was loaded, because TryGetValue leaves
        /// the out value at its default.
        /// </summary>
        public IQuestComplete GetComplete(Quest_Complete_Type type)
        {
            IQuestComplete complete = null;
            m_Complete.TryGetValue(type, out complete);
            return complete;
        }
		/// <summary>
		/// True only when an ObtainItem completion goal was loaded.
		/// </summary>
		public bool IsRechargeQuest()
		{
			return GetComplete(Quest_Complete_Type.Quest_Complete_ObtainItem) != null;
		}

        public IQuestReward GetReward(Quest_Reward_Type type)
        {
            IQuestReward reward = null;
            m_Reward.TryGetValue(type, out reward);
            return reward;
        }

        /// <summary>
        /// Returns null when there is no VIP item reward or when the stored object is not a
        /// QuestVipRewardItem. Otherwise it returns that reward's items for the given gender flag.
        /// </summary>
        public Dictionary<UInt32, CQuestItem> GetRewardItemsVip(bool bIsBoy)
        {
            IQuestReward reward = GetReward(Quest_Reward_Type.Quest_VipReward_Item);
            if (reward == null)
            {
                return null;
            }
            QuestVipRewardItem targetReward = (reward as QuestVipRewardItem);
            if (targetReward == null)
            {
                return null;
            }
            return targetReward.GetDicQuestItem(bIsBoy);
        }

        /// <summary>
        /// Same as the VIP version but for the normal item reward, which must be a QuestRewardItem.
        /// </summary>
        public Dictionary<UInt32, CQuestItem> GetRewardItemsNormal(bool bIsBoy)
        {
            IQuestReward reward = GetReward(Quest_Reward_Type.Quest_Reward_Item);
            if (reward == null)
            {
                return null;
            }
            QuestRewardItem targetReward = (reward as QuestRewardItem);
            if (targetReward == null)
            {
                return null;
            }
            return targetReward.GetDicQuestItem(bIsBoy);
        }

        /// <summary>
        /// Collects the item IDs of one completion goal's sub-entries. If the goal is absent, the
        /// list comes back empty, not null.
        /// </summary>
        private List<UInt32> GetCompleteItems(Quest_Complete_Type type)
        {
            List<UInt32> lstItems = new List<UInt32>();
            IQuestComplete complete = GetComplete(type);
            if (complete != null)
            {
                QuestCompleteItemBase itemBase = (complete as QuestCompleteItemBase);
                List<IQuestComplete> itemList = itemBase.Items;
                for (int i = 0, nCount = itemList.Count; i < nCount; ++i)
                {
                    // Sub-entries that are not QuestCompleteItem are logged and skipped, so the
                    // list holds only valid item IDs.
                    QuestCompleteItem item = (itemList[i] as QuestCompleteItem);
                    if (item != null)
                    {
                        lstItems.Add(item.Item.ItemID);
                    }
                    else
                    {
                        Debug.LogError("Quest GetCompleteItems Error ! QuestCompleteItem can not be null.");
                    }
                }
            }

            return lstItems;
        }

        /// <summary>
        /// 需要使用的道具列表
        /// </summary>
        public List<UInt32> GetCompleteUseItems()
        {
            // IDs of the items the player must use, in the order the sub-entries were loaded.
            return this.GetCompleteItems(Quest_Complete_Type.Quest_Complete_UseItem);
        }

        /// <summary>
        /// 需要换装的列表
        /// </summary>
        public List<UInt32> GetCompleteUseCloths()
        {
            // IDs of the clothes the player must wear, gathered the same way as the items to use.
            return this.GetCompleteItems(Quest_Complete_Type.Quest_Complete_UseCloth);
        }

        /// <summary>
        /// Returns the stored function of a use-function goal. It returns UF_None when there is no
        /// such goal, and also when the stored object has the wrong class, in which case the type
        /// is logged.
        /// </summary>
        public CompleteUseFunction GetCompleteFunction()
        {
            IQuestComplete complete = GetComplete(Quest_Complete_Type.Quest_Complete_UseFunction);
            if (complete != null)
            {
                if (complete is QuestCompleteUseFunction)
                {
                    QuestCompleteUseFunction compUseFunc = (complete as QuestCompleteUseFunction);
                    return compUseFunc.Function;
                }
                else
                {
                    Debug.LogError("GetCompleteFunction comp ivlalid! " + complete.CompleteType);
                }
            }
            return CompleteUseFunction.UF_None;
        }

        /// <summary>
        /// Returns the component ID of an open-component goal. It returns 0 when the goal is
        /// missing or has the wrong class.
        /// </summary>
        public UInt32 GetCompleteLocation()
        {
            IQuestComplete complete = GetComplete(Quest_Complete_Type.Quest_Complete_OpenComponent);
            if (complete != null)
            {
                if (complete is QuestCompleteOpenComponent)
                {
                    QuestCompleteOpenComponent compUseFunc = (complete as QuestCompleteOpenComponent);
                    return compUseFunc.ComponentID;
                }
                else
                {
                    Debug.LogError("GetCompleteLocation comp ivlalid! " + complete.CompleteType);
                }
            }
            return 0;
        }
    }

    /// <summary>
    /// Reads the older quest table in one pass. A flag makes sure the stream is read only once per
    /// instance.
    /// </summary>
    public class CQuestMan
    {
        private Boolean m_bDynamicInit;
        public CQuestMan()
        {
            m_bDynamicInit = false;
        }
        /// <summary>
        /// On the first call it reads two counts, the groups and then the quests. Later calls
        /// return at once without touching the stream. Every path returns true.
        /// </summary>
        public Boolean ReadDoc(ref XQFileStream pfs)
        {
            if (!m_bDynamicInit)
            {
                UInt16 n1, n2;
                n1 = 0; n2 = 0;
                pfs.ReadUShort(ref n1); // 总任务数.
                pfs.ReadUShort(ref n2);
                UInt16 nGroupCount = 0;
                pfs.ReadUShort(ref nGroupCount);// 总任务组数
                // The groups must be read before the quests, because both sit in one stream one
                // after the other.
                if (nGroupCount > 0)
                {
                    for (int i = 0; i < nGroupCount; i++)
                    {
                        CQuestGroup pGroup = new CQuestGroup();
                        if (pGroup != null)
                        {
                            pGroup.ReadDoc(ref pfs);
                        }
                    }
                }
                UInt16 nQuestCount = 0;
                pfs.ReadUShort(ref nQuestCount);// 总任务数
                if (nQuestCount > 0)
                {
                    for (int i = 0; i < nQuestCount; i++)
                    {
                        CQuestDoc pQuest = new CQuestDoc();
                        if (pQuest != null)
                        {
                            pQuest.ReadDoc(ref pfs);
                        }
                    }

                }
                // The flag is set only after every group and quest has been read, so an exception
                // from a reader leaves it false.
                m_bDynamicInit = true;
            }
            return true;
        }
    }
}
