/*
 * Loads the older binary quest table into plain record objects. CQuestDoc holds one quest's
 * requirements, completion targets, rewards and texts, and its ReadDoc pulls these fields from an
 * XQFileStream in one fixed order. CQuestGroup reads a group's ID and name the same way.
 * ReadAndWriteTool holds the shared loop for the item and music lists, which fills the Hashtable
 * fields of CQuestDoc keyed by item or music ID. Fields come only from ReadDoc or from setters, so
 * any field the reader skips keeps its initial value.
 */
using System;
using System.Collections;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Quest
{
    /// <summary>
    /// One quest in the older file layout. Create sets the identity fields, and ReadDoc overwrites
    /// them with the other stored fields. Each Hashtable property returns the live table instance,
    /// and its setter swaps that instance, so ReadDoc fills whichever table the field holds when it
    /// runs.
    /// </summary>
    public class CQuestDoc
    {
        public String QuestName
        {
            get { return m_strQuestName; }
            set { m_strQuestName = value; }
        }
        /// <summary>
        /// Stays at this initial value if Create is given a null name and ReadDoc is never called.
        /// </summary>
        private String m_strQuestName = "a";
        //所属分组ID
        public UInt16 GroupID
        {
            get { return m_nGroupID; }
            set { m_nGroupID = value; }
        }
        private UInt16 m_nGroupID;
        public UInt16 QuestID
        {
            get { return m_nQuestID; }
            set { m_nQuestID = value; }
        }
        private UInt16 m_nQuestID;      //任务ID
        //该任务的类型
        public Byte Type
        {
            get { return m_nType; }
            set { m_nType = value; }
        }
        /// <summary>
        /// Read from the stream as a single byte. CQuestDocNewBaseInfo.LoadFromDoc copies it into
        /// QuestType.
        /// </summary>
        private Byte m_nType;       //任务的类型
        //该任务的级别
        public Byte QuestLevel
        {
            get { return m_nQuestLevel; }
            set { m_nQuestLevel = value; }
        }
        /// <summary>
        /// ReadDoc never assigns this field, so it keeps its default of 0 unless set through the
        /// property.
        /// </summary>
        private Byte m_nQuestLevel;       //任务的级别
        //开放需要的主角人物级别
        public UInt16 NeedLevel
        {
            get { return m_nNeedLevel; }
            set { m_nNeedLevel = value; }
        }
		private UInt16 m_nNeedLevel;	//需求等级
        //结束时需要的级别
        public UInt16 EndLevel
        {
            get { return m_nEndLevel; }
            set { m_nEndLevel = value; }
        }
		private UInt16 m_nEndLevel;     //接取任务和结束任务都可以生效
        //需求性别
        public Sex_Type SexNeed
        {
            get { return m_SexNeed; }
            set { m_SexNeed = value; }
        }
		private Sex_Type m_SexNeed;		//性别需求
        //星座需求
        public UInt16 XingZuoNeed
        {
            get { return m_XingZuoNeed; }
            set { m_XingZuoNeed = value; }
        }
        /// <summary>
        /// Like DestroyLevel below, this field is not assigned by ReadDoc and is filled only
        /// through its setter.
        /// </summary>
        private UInt16 m_XingZuoNeed;
        //销毁条件
        public UInt16 DestroyLevel
        {
            get { return m_DestroyLevel; }
            set { m_DestroyLevel = value; }
        }
        private UInt16 m_DestroyLevel; //等级小于这个级别任务失败
		public UInt32 HotValue
		{
			get { return m_nHotValue; }
			set { m_nHotValue = value; }
		}
        private UInt32 m_nHotValue;//当前热度

		//称号ID
        public Byte TitleID
		{
			get { return m_nTitleID; }
			set { m_nTitleID = value; }
		}
		private Byte m_nTitleID;		//需要获得的称号ID

        public byte NeedLevelMasterDisciple
        {
            get { return m_nNeedLevelMasterDisciple; }
            set { m_nNeedLevelMasterDisciple = value; }
        }
        private Byte m_nNeedLevelMasterDisciple;    //需要师徒的级别

        public byte NeedLevelDanceCorps
        {
            get { return m_nNeedLevelDanceCorps; }
            set { m_nNeedLevelDanceCorps = value; }
        }
        private Byte m_nNeedLevelDanceCorps;    //需要舞团的级别

        public byte NeedLevelMarry
        {
            get { return m_nNeedLevelMarry; }
            set { m_nNeedLevelMarry = value; }
        }
        private Byte m_nNeedLevelMarry;        //需求的婚姻级别

        //星期几
        public Byte NeedWeekDay
        {
            get { return m_nNeedWeekDay; }
            set { m_nNeedWeekDay = value; }
        }
        private Byte m_nNeedWeekDay;
        public UInt32 BeginTime
        {
            get { return m_nBeginTime; }
            set { m_nBeginTime = value; }
        }
		private UInt32 m_nBeginTime;			//开始时间 无限时给0指定
        public UInt32 EndTime
        {
            get { return m_nEndTime; }
            set { m_nEndTime = value; }
        }
		private UInt32 m_nEndTime;				//结束时间
		//开放方式
        public QUESTSTARTTYPE StartType
        {
            get { return m_nStartType; }
            set { m_nStartType = value; }
        }
        /// <summary>
        /// Filled in ReadDoc from a single byte cast directly to the enum, so the byte must match
        /// one of its numeric values.
        /// </summary>
        private QUESTSTARTTYPE m_nStartType;
		//开始任务需要的道具
        public Hashtable StartNeedItem
        {
            get { return s_StartNeedItem; }
            set { s_StartNeedItem = value; }
        }
        /// <summary>
        /// Starts as an empty table, so the null check in ReadItemToHashtable passes and the
        /// entries read from the stream have somewhere to go.
        /// </summary>
        private Hashtable s_StartNeedItem = new Hashtable();
        public Hashtable StartNeedUseItem
        {
            get { return s_StartNeedUseItem; }
            set { s_StartNeedUseItem = value; }
        }
        /// <summary>
        /// ReadDoc does not fill this table, so it stays empty unless a caller fills or replaces
        /// it.
        /// </summary>
        private Hashtable s_StartNeedUseItem = new Hashtable();
        public UInt16 AdvanceQuestID
        {
            get { return m_nAdvanceQuestID; }
            set { m_nAdvanceQuestID = value; }
        }
        private UInt16 m_nAdvanceQuestID;
        public UInt16 ExcludeQuestID
        {
            get { return m_nExcludeQuestID; }
            set { m_nExcludeQuestID = value; }
        }
        private UInt16 m_nExcludeQuestID;
        
		public UInt32 LimitCompleteTime
		{
			get { return m_nLimitCompleteTime; }
			set { m_nLimitCompleteTime = value; }
		}
		private UInt32 m_nLimitCompleteTime;//规定的完成时间 为0时代表无限制时间
		public Hashtable Cloth
		{
			get { return s_Cloth; }
			set { s_Cloth = value; }
		}
        /// <summary>
        /// Like StartNeedUseItem, this table is not filled by ReadDoc.
        /// </summary>
        private Hashtable s_Cloth = new Hashtable();//完成所需衣服着装
		public Hashtable Musics
		{
			get { return s_Musics; }
			set { s_Musics = value; }
		}
        /// <summary>
        /// Filled by ReadMusicToHashtable rather than the item reader. Values are CQuestMusic
        /// objects keyed by MusicID.
        /// </summary>
        private Hashtable s_Musics = new Hashtable();//完成舞曲 需求的音乐道具
		public Hashtable ItemUses
		{
			get { return s_ItemUses; }
			set { s_ItemUses = value; }
		}
        private Hashtable s_ItemUses = new Hashtable();//完成所需要使用的道具
        public Hashtable ItemCollections
        {
            get { return s_ItemCollections; }
            set { s_ItemCollections = value; }
        }
        /// <summary>
        /// Values are CQuestItem objects keyed by ItemID. They are read after the ItemUses entries.
        /// </summary>
        private Hashtable s_ItemCollections = new Hashtable();//需收集的道具
		
		private bool m_bHasLover;		//有情侣
		public bool HasLover
		{
			get { return m_bHasLover; }
			set { m_bHasLover = value; }
		}
        public bool HasLoverComplete
        {
            get { return m_bHasLoverComplete; }
            set { m_bHasLoverComplete = value; }
        }
        private bool m_bHasLoverComplete;        //有情侣 完成需求
		//结婚
		private bool m_bHasMarried;
		public bool HasMarried
		{
			get { return m_bHasMarried; }
			set { m_bHasMarried = value; }
		}
        //结婚 完成需求
        private bool m_bHasMarriedComplete;
        public bool HasMarriedComplete
        {
            get { return m_bHasMarriedComplete; }
            set { m_bHasMarriedComplete = value; }
        }
		private Int32 m_nNeedIntimacy;	//有亲密度
		public Int32 NeedIntimacy
		{
			get { return m_nNeedIntimacy; }
			set { m_nNeedIntimacy = value; }
		}
        private Int32 m_nIntimacyComplete;   //有亲密度 完成需求
        public Int32 IntimacyComplete
        {
            get { return m_nIntimacyComplete; }
            set { m_nIntimacyComplete = value; }
        }
        private string m_strOpenWebPage = string.Empty;
        public string OpenWebPage
        {
            get { return m_strOpenWebPage; }
            set { m_strOpenWebPage = value; }
        }
        private CompleteUseFunction m_eUseFunction;
        public CompleteUseFunction UseFunction
        {
            get { return m_eUseFunction; }
            set { m_eUseFunction = value; }
        } //使用功能完成进度


        private UInt16 m_nUseFunctionTimes;
        public UInt16 UseFunctionTimes
        {
            get { return m_nUseFunctionTimes; }
            set { m_nUseFunctionTimes = value; }
        }//使用次数
		//需求的功能参数
		private int m_nUseFunctionParam;
		public int UseFunctionParam
		{
			get { return m_nUseFunctionParam; }
			set { m_nUseFunctionParam = value; }
		}

        //离婚
        private bool m_bDestroyDivorce;
        public bool DestroyDivorce
        {
            get { return m_bDestroyDivorce; }
            set { m_bDestroyDivorce = value; }
        }

		//需求舞团
		private bool m_bHasDanceGroup;
		public bool HasDanceGroup
		{
			get { return m_bHasDanceGroup; }
			set { m_bHasDanceGroup = value; }
		}
        //舞团 完成状态
        private bool m_bHasDanceGroupComplete;
        public bool HasDanceGroupComplete
        {
            get { return m_bHasDanceGroupComplete; }
            set { m_bHasDanceGroupComplete = value; }
        }
		//需求贡献度
		private int m_nDanceGroupContribution;
		public int DanceGroupContribution
		{
			get { return m_nDanceGroupContribution; }
			set { m_nDanceGroupContribution = value; }
		}
        //需求贡献度 完成状态
        private int m_nDanceGroupContributionComplete;
        public int DanceGroupContributionComplete
        {
            get { return m_nDanceGroupContributionComplete; }
            set { m_nDanceGroupContributionComplete = value; }
        }
		//需求舞团等级
		private int m_nDanceGroupLevel;
        public int DanceGroupLevel
		{
			get { return m_nDanceGroupLevel; }
			set { m_nDanceGroupLevel = value; }
		}
        //解散 退出 舞团
        private bool m_bDestroyLeaveDanceGroup;
        public bool DestroyLeaveDanceGroup
        {
            get { return m_bDestroyLeaveDanceGroup; }
            set { m_bDestroyLeaveDanceGroup = value; }
        }
		//需求舞团总贡献
		private int m_nDanceGroupTotalContribution;
		public int DanceGroupTotalContribution
		{
			get { return m_nDanceGroupTotalContribution; }
			set { m_nDanceGroupTotalContribution = value; }
		}
		//需求舞团总称号
		private int m_nDanceGroupTotalHonor;
		public int DanceGroupTotalHonor
		{
			get { return m_nDanceGroupTotalHonor; }
			set { m_nDanceGroupTotalHonor = value; }
		}
        #region "客户段使用"
        /// <summary>
        /// The fields from here through RewardMoney are read in the second half of ReadDoc, in
        /// declaration order. RewardIntimacy, RewardDanceGroupContribution, RewardHonor and
        /// RewardVipValue are not read there and stay 0 unless set.
        /// </summary>
        private UInt16 m_nTargetLevel;
        public UInt16 TargetLevel
        {
            get { return m_nTargetLevel; }
            set { m_nTargetLevel = value; }
        }
        private UInt32 m_nTargetHotValue;
        public UInt32 TargetHotValue
        {
            get { return m_nTargetHotValue; }
            set { m_nTargetHotValue = value; }
        }
        private UInt16 m_nTargetFriendNum;
        public UInt16 TargetFriendNum
        {
            get { return m_nTargetFriendNum; }
            set { m_nTargetFriendNum = value; }
        }
        private Byte m_nTargetMarryLevel;
        public Byte TargetMarryLevel
        {
            get { return m_nTargetMarryLevel; }
            set { m_nTargetMarryLevel = value; }
        }
        private Byte m_nTargetDCLevel;
        public Byte TargetDCLevel
        {
            get { return m_nTargetDCLevel; }
            set { m_nTargetDCLevel = value; }
        }
        private Byte m_nTargetMDLevel;
        public Byte TargetMDLevel
        {
            get { return m_nTargetMDLevel; }
            set { m_nTargetMDLevel = value; }
        }
        private Int32 m_nPayCount;
        public Int32 PayCount
        {
            get { return m_nPayCount; }
            set { m_nPayCount = value; }
        }
        private byte m_nTargetTitleID;//完成状态下需要称号
        public byte TargetTitleID
        {
            get { return m_nTargetTitleID; }
            set { m_nTargetTitleID = value; }
        }
        /// <summary>
        /// All three extra target values are read as 32-bit signed ints, in the order Ex1, Ex2,
        /// Ex3.
        /// </summary>
        private int m_nTargetEx1;//完成条件 额外1  根据类型来变
        public int TargetEx1
        {
            get { return m_nTargetEx1; }
            set { m_nTargetEx1 = value; }
        }
        private int m_nTargetEx2;//完成条件 额外2  根据类型来变
        public int TargetEx2
        {
            get { return m_nTargetEx2; }
            set { m_nTargetEx2 = value; }
        }
		private int m_nTargetEx3;//完成条件 额外3  根据类型来变
		public int TargetEx3
		{
			get { return m_nTargetEx3; }
			set { m_nTargetEx3 = value; }
		}
        private UInt32 m_nRewardExp;
        public UInt32 RewardExp
        {
            get { return m_nRewardExp; }
            set { m_nRewardExp = value; }
        }
        private UInt32 m_nRewardMoney;
        public UInt32 RewardMoney
        {
            get { return m_nRewardMoney; }
            set { m_nRewardMoney = value; }
        }
        private int m_nRewardIntimacy;
        public int RewardIntimacy
        {
            get { return m_nRewardIntimacy; }
            set { m_nRewardIntimacy = value; }
        }
        private int m_nRewardDanceGroupContribution;
        public int RewardDanceGroupContribution
        {
            get { return m_nRewardDanceGroupContribution; }
            set { m_nRewardDanceGroupContribution = value; }
        }
        private int m_nRewardHonor;
        public int RewardHonor
        {
            get { return m_nRewardHonor; }
            set { m_nRewardHonor = value; }
        }
        private int m_nRewardVipValue;
        public int RewardVipValue
        {
            get { return m_nRewardVipValue; }
            set { m_nRewardVipValue = value; }
        }
        /// <summary>
        /// Filled by ReadDoc just before RewardItemChoices, with values of CQuestItem keyed by
        /// ItemID.
        /// </summary>
        private Hashtable s_RewardItemPlus = new Hashtable();
        public Hashtable RewardItemPlus
        {
            get { return s_RewardItemPlus; }
            set { s_RewardItemPlus = value; }
        }
        private Hashtable s_RewardItemChoices = new Hashtable();
        public Hashtable RewardItemChoices
        {
            get { return s_RewardItemChoices; }
            set { s_RewardItemChoices = value; }
        }
        #endregion
        /// <summary>
        /// The initial text stays only until ReadDoc, which replaces all three texts at the end of
        /// the record.
        /// </summary>
        private string m_strDesccription = "a";//任务描述
        public string Desccription
        {
            get { return m_strDesccription; }
            set { m_strDesccription = value; }
        }
        private string m_strPrompts = "a";//任务提示
        public string Prompts
        {
            get { return m_strPrompts; }
            set { m_strPrompts = value; }
        }
        private string m_strFinalWord = "a";//任务结语
        public string FinalWord
        {
            get { return m_strFinalWord; }
            set { m_strFinalWord = value; }
        }
        /// <summary>
        /// Sets only the group and quest IDs, plus the name when one is given, and leaves every
        /// other field untouched. It returns true on every path, so the result carries no failure
        /// information.
        /// </summary>
        public bool Create(UInt16 nID, UInt16 nGroupID, String szName)
        {
            m_nGroupID = nGroupID;
            m_nQuestID = nID;

            if (szName != null)
            {
                m_strQuestName = szName;
            }
            return true;
        }
        /// <summary>
        /// Reads one quest record field by field. The call order is the file layout, so moving,
        /// adding or removing a single read shifts every later field and corrupts the rest of this
        /// quest and all quests after it in the stream.
        /// </summary>
        public void ReadDoc(ref XQFileStream pfs)
        {
            pfs.ReadUShort(ref m_nGroupID);
            pfs.ReadUShort(ref m_nQuestID);
            UInt16 nNameLen = 0;
            // The name length comes as a 16-bit value read just before the text and is handed to
            // ReadString.
            pfs.ReadUShort(ref nNameLen);
            // Each string is prefixed by a 16-bit length that ReadString consumes. nNameLen is
            // reused for the description, prompt and final-word strings further down.
            pfs.ReadString(ref m_strQuestName, nNameLen);
            pfs.ReadByte(ref m_nType);
            pfs.ReadUShort(ref m_nNeedLevel);
            pfs.ReadUShort(ref m_nEndLevel);
            // The sex requirement is stored as a 16-bit signed value but only its low byte is
            // kept. For example, 0x0102 becomes 2 before the cast to Sex_Type.
            Int16 nSex = 0;
            pfs.ReadShort(ref nSex);
            m_SexNeed = (Sex_Type)(Byte)nSex;
            pfs.ReadUInt(ref m_nHotValue);
            pfs.ReadByte(ref m_nTitleID);
            pfs.ReadByte(ref m_nNeedLevelMasterDisciple);
            pfs.ReadByte(ref m_nNeedLevelDanceCorps);
            pfs.ReadByte(ref m_nNeedLevelMarry);
            pfs.ReadByte(ref m_nNeedWeekDay);
            pfs.ReadUInt(ref m_nBeginTime);
            pfs.ReadUInt(ref m_nEndTime);
            // Prerequisite and exclusive quest IDs follow the two 32-bit time fields and come
            // before the completion time limit.
            pfs.ReadUShort(ref m_nAdvanceQuestID);
            pfs.ReadUShort(ref m_nExcludeQuestID);
            pfs.ReadUInt(ref m_nLimitCompleteTime);
            // The start type is a single byte read into a local so it can be cast to
            // QUESTSTARTTYPE.
            Byte nType = 0;
            pfs.ReadByte(ref nType);
            m_nStartType = (QUESTSTARTTYPE)nType;
            // The four lists come in this order: start items, music, items to use, items to
            // collect. If a list has a count of 0, the existing table is not cleared, so it keeps
            // whatever it held before.
            ReadAndWriteTool.ReadItemToHashtable(ref s_StartNeedItem, ref pfs);
            ReadAndWriteTool.ReadMusicToHashtable(ref s_Musics, ref pfs);
            ReadAndWriteTool.ReadItemToHashtable(ref s_ItemUses, ref pfs);
            ReadAndWriteTool.ReadItemToHashtable(ref s_ItemCollections, ref pfs);

            // The completion targets start here and must be read in this order, ending with the
            // three extra values and the two reward amounts.
            pfs.ReadUShort(ref m_nTargetLevel);
            pfs.ReadUInt(ref m_nTargetHotValue);
            pfs.ReadUShort(ref m_nTargetFriendNum);
            pfs.ReadByte(ref m_nTargetMarryLevel);
            pfs.ReadByte(ref m_nTargetDCLevel);
            pfs.ReadByte(ref m_nTargetMDLevel);
            pfs.ReadInt(ref m_nPayCount);
            pfs.ReadByte(ref m_nTargetTitleID);
            pfs.ReadInt(ref m_nTargetEx1);
            pfs.ReadInt(ref m_nTargetEx2);
            pfs.ReadInt(ref m_nTargetEx3);
            pfs.ReadUInt(ref m_nRewardExp);
            pfs.ReadUInt(ref m_nRewardMoney);

            // Both reward lists use the same count-then-entries form as the earlier item lists.
            ReadAndWriteTool.ReadItemToHashtable(ref s_RewardItemPlus, ref pfs);
            ReadAndWriteTool.ReadItemToHashtable(ref s_RewardItemChoices, ref pfs);
            // read string...

            pfs.ReadUShort(ref nNameLen);
            pfs.ReadString(ref m_strDesccription, nNameLen);
            pfs.ReadUShort(ref nNameLen);
            pfs.ReadString(ref m_strPrompts, nNameLen);
            pfs.ReadUShort(ref nNameLen);
            pfs.ReadString(ref m_strFinalWord, nNameLen);
        }

		public short QuestTarget
		{
			get { return m_QuestTarget; }
			set { m_QuestTarget = value; }
		}
		/// <summary>
		/// Not assigned by ReadDoc. LoadFromDoc copies it into the new base info as is.
		/// </summary>
		private Int16 m_QuestTarget;//完成目标条件 如果是大于0 则必须是指定完成某个任务 否则为最大完成次数 

		public UInt16 VipLevelNeed
		{
            get { { return m_VipLevelNeed; } }
            set { { m_VipLevelNeed = value; } }
		}
        /// <summary>
        /// Neither VIP field below is read by ReadDoc.
        /// </summary>
        private UInt16 m_VipLevelNeed;

        public UInt16 VipLevelTarget
		{
			get { return m_VipLevelTarget; }
			set { m_VipLevelTarget = value; }
		}
        private UInt16 m_VipLevelTarget;

        public Int16 CompleteTimes
        {
            get { return m_CompleteTimes; }
            set { m_CompleteTimes = value; }
        }
        /// <summary>
        /// Starts at -1 and is not read by ReadDoc. LoadFromDoc widens it to Int32, so -1 arrives
        /// there unchanged.
        /// </summary>
        private Int16 m_CompleteTimes = -1;

		

    }

    /// <summary>
    /// A quest group entry holding only an ID and a display name.
    /// </summary>
    public class CQuestGroup
    {
        public UInt16 GroupID
        {
            get { return m_nGroupID; }
            set { m_nGroupID = value; }
        }
        private UInt16 m_nGroupID;
        public String GroupName
        {
            get { return m_strGroupName; }
            set { m_strGroupName = value; }
        }
        private String m_strGroupName = "a";

        /// <summary>
        /// Reads the group ID, then a 16-bit name length, then the name text, in that order.
        /// </summary>
        public void ReadDoc(ref XQFileStream pfs)
        {
            pfs.ReadUShort(ref m_nGroupID);
            UInt16 nNameLen = 0;
            pfs.ReadUShort(ref nNameLen);
            pfs.ReadString(ref m_strGroupName, nNameLen);
        }
    };


    /// <summary>
    /// Static readers shared by CQuestDoc.ReadDoc for its list sections. Each list is a 16-bit
    /// count followed by that many entries, and each entry reads its own fields.
    /// </summary>
    public class ReadAndWriteTool
    {
        /// <summary>
        /// Fills m_table with CQuestItem entries keyed by ItemID. The table passed in is changed in
        /// place and is not replaced.
        /// </summary>
        public static void ReadItemToHashtable(ref System.Collections.Hashtable m_table, ref XQFileStream pfs)
        {
            UInt16 nCount = 0;
            pfs.ReadUShort(ref nCount);
            // The table is cleared only when at least one entry follows, so a count of 0 leaves
            // the previous contents.
            if (nCount > 0 && m_table != null)
            {
                // Clearing first lets a second ReadDoc on the same object replace a list instead
                // of adding to it.
                m_table.Clear();
                for (int i = 0; i < nCount; i++)
                {
                    CQuestItem pItem = new CQuestItem();
                    if (pItem != null)
                    {
                        pItem.ReadDoc(ref pfs);
                        // Hashtable.Add throws ArgumentException when a key is already present, so
                        // two entries with the same ItemID in one list stop the read at that
                        // point.
                        m_table.Add(pItem.ItemID, pItem);
                    }
                }
            }
        }
        /// <summary>
        /// The same count-then-entries loop as ReadItemToHashtable, but it builds CQuestMusic
        /// entries keyed by MusicID.
        /// </summary>
        public static void ReadMusicToHashtable(ref System.Collections.Hashtable m_table, ref XQFileStream pfs)
        {
            UInt16 nCount = 0;
            pfs.ReadUShort(ref nCount);
            if (nCount > 0 && m_table != null)
            {
                m_table.Clear();
                for (int i = 0; i < nCount; i++)
                {
                    CQuestMusic pItem = new CQuestMusic();
                    if (pItem != null)
                    {
                        pItem.ReadDoc(ref pfs);
                        // As with items, a repeated MusicID in one list makes Hashtable.Add throw.
                        m_table.Add(pItem.MusicID, pItem);
                    }
                }
            }
        }
    }
}
