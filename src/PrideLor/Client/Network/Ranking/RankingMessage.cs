using System.Collections.Generic;
using PrideLor.Client.Network.Pet;
using UnityEngine;

namespace PrideLor.Client.Network.Ranking
{
    /// <summary>
    /// Ranking player info
    /// </summary>
    public class CRankingPlayerInfo
    {
        /// <summary>
        /// role id
        /// </summary>
        public uint RoleId { get; set; }
		/// <summary>
		/// sex
		/// </summary>
		public byte Sex { get; set; }
        /// <summary>
        /// skin
        /// </summary>
        public byte Skin { get; set; }

        /// <summary>
        /// is vip
        /// </summary>
        public bool IsVIP { get; set; }

        /// <summary>
        /// vip level
        /// </summary>
        public ushort VIPLevel { get; set; }

        /// <summary>
        /// transform id
        /// </summary>
        public ushort TransformId { get; set; }

        /// <summary>
        /// item pack
        /// </summary>
        public byte[] m_ItemPack;
        /// <summary>
        /// gene pack
        /// </summary>
        public byte[] m_GenePack;

        /// <summary>
        /// pet
        /// </summary>
        public PlayerPet m_PlayerPet;

        /// <summary>
        /// return item pack read buffer
        /// </summary>
        public NetReadBuffer ItemPacket
        {
            get
            {
                if (null != m_ItemPack)
                {
                    // A new reader is built on each get, so every access starts reading from the
                    // beginning of the stored bytes.
                    return new NetReadBuffer(m_ItemPack);
                }
                return null;
            }
        }

        /// <summary>
        /// return gene pack read buffer
        /// </summary>
        public NetReadBuffer GenePacket
        {
            get
            {
                // Returns null when no gene data was decoded, so callers must check before
                // reading.
                if (null != m_GenePack)
                {
                    return new NetReadBuffer(m_GenePack);
                }
                return null;
            }
        }

        /// <summary>
        /// return pet
        /// </summary>
        public PlayerPet PlayerPet
        {
            get
            {
                return m_PlayerPet;
            }
        }

		/// <summary>
		/// decode
		/// </summary>
		/// <param name="dataIn"></param>
		public void DoDecode(NetReadBuffer dataIn)
        {

            // Field order is fixed by the wire layout; the pet block comes last and is present
            // only when the flag before it is true.
            this.RoleId = dataIn.GetUInt();
            this.Sex = dataIn.GetByte();
            this.Skin = dataIn.GetByte();
            this.IsVIP = dataIn.GetBool();
            this.VIPLevel = dataIn.GetUShort();
            this.TransformId = dataIn.GetUShort();
            m_ItemPack = dataIn.GetFixLenBytes();
            m_GenePack = dataIn.GetFixLenBytes();

            bool hasPet = dataIn.GetBool();
			if (hasPet)
			{
                // m_PlayerPet stays null when there is no pet, so callers of PlayerPet must check
                // for null.
                m_PlayerPet = new PlayerPet();
                m_PlayerPet.DoDecode(dataIn);
			}
        }
    }

    /// <summary>
    /// Ranking content
    /// </summary>
    public class CRankingTypeInfo
    {
        /// <summary>
        /// type id
        /// </summary>
        public byte TypeId { get; set; }

        /// <summary>
        /// top pic path
        /// </summary>
        public string TitleSprite { get; set; }

        /// <summary>
        /// is activity
        /// </summary>
        public bool ActiveOpen { get; set; }

        /// <summary>
        /// detail item name list
        /// </summary>
        private List<string> m_DetailColNames = new List<string>();

        /// <summary>
        /// detail item name list, get
        /// </summary>
        public List<string> DetailColNames
        {
            get
            {
                return m_DetailColNames;
            }
            set
            {
                m_DetailColNames = value;
            }
        }

        /// <summary>
        /// displayed data1
        /// </summary>
        public string DisplayedData1 { get; set; }
        /// <summary>
        /// displayed data2
        /// </summary>
        public string DisplayedData2 { get; set; }

        /// <summary>
        /// id ranking ready
        /// </summary>
        public bool IsRankingReady { get; set; }

        /// <summary>
        /// decode 
        /// </summary>
        /// <param name="dataIn"></param>
        /// <returns></returns>
        public bool DoDecode(NetReadBuffer dataIn)
        {
            // Returns false on a null buffer; the caller logs and skips the entry but keeps
            // reading the following ones.
            if(dataIn != null)
            {
                { this.TypeId = dataIn.GetByte(); }
                { this.TitleSprite = dataIn.GetPerfixString(); }
                { this.ActiveOpen = dataIn.GetBool(); }
                // The column count is one byte, so a type has at most 255 detail column names.
                byte detailColCount = dataIn.GetByte();
                for(byte i=0;i<detailColCount;i++)
                {
                    { this.m_DetailColNames.Add(dataIn.GetPerfixString()); }
                }
                { this.DisplayedData1 = dataIn.GetPerfixString(); }
                { this.DisplayedData2 = dataIn.GetPerfixString(); }
                { this.IsRankingReady = dataIn.GetBool(); }

                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Ranking detail datas
    /// </summary>
    public class CRankingDataInfo
    {
        /// <summary>
        /// displayed item content list
        /// </summary>
        private List<string> m_DisplayedDatas = new List<string>();


        /// <summary>
        /// displayed item content list, get
        /// </summary>
        public List<string> DisplayedDatas
        {
            get
            {
                return m_DisplayedDatas;
            }
        }

        /// <summary>
        /// rank
        /// </summary>
        public ushort Rank { get; set; }
        /// <summary>
        /// small role id
        /// </summary>
        public uint SmallRoleId { get; set; }

        /// <summary>
        /// player info list
        /// </summary>
        private List<CRankingPlayerInfo> m_PersonInfos = new List<CRankingPlayerInfo>();

        /// <summary>
        /// player info list, get
        /// </summary>
        public List<CRankingPlayerInfo> PersonInfos
        {
            get
            {
                return m_PersonInfos;
            }
        }

        /// <summary>
        /// decode
        /// </summary>
        /// <param name="dataIn"></param>
        /// <returns></returns>
        public bool DoDecode(NetReadBuffer dataIn)
        {
            if(dataIn != null)
            {
                { this.Rank = dataIn.GetUShort(); }
                // The byte count is reused: first for the displayed strings, then for the player
                // entries that follow the role id.
                byte detailColDisplayedDatasCount = dataIn.GetByte();
                for (byte i = 0; i < detailColDisplayedDatasCount; i++)
                {
                    { this.m_DisplayedDatas.Add(dataIn.GetPerfixString()); }
                }
                { this.SmallRoleId = dataIn.GetUInt(); }
                detailColDisplayedDatasCount = dataIn.GetByte();
                CRankingPlayerInfo tmpPersonInfo = null;
                // Each player entry is read fully, including its optional pet, before the next one
                // starts, so a wrong layout in one shifts all later entries.
                for(byte i=0; i<detailColDisplayedDatasCount;++i)
                {
                    tmpPersonInfo = new CRankingPlayerInfo();
                    { tmpPersonInfo.DoDecode(dataIn); }
                    m_PersonInfos.Add(tmpPersonInfo);
                }
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// View reward rules
    /// </summary>
    public class CRankingRewardsInfo
    {
        /// <summary>
        /// amount of money
        /// </summary>
        int m_nBindMBill = 0;
        /// <summary>
        /// amount of money
        /// </summary>
        int m_Money = 0;

        /// <summary>
        /// reward level start
        /// </summary>
        ushort m_LevelStart = 0;
        /// <summary>
        /// reward level end
        /// </summary>
        ushort m_LevelEnd = 0;

        public CRankingRewardsInfo()
        {
        }

        /// <summary>
        /// amount of money
        /// </summary>
        public int BindMBill
        {
            get
            {
                return m_nBindMBill;
            }
        }

        /// <summary>
        /// amount of money
        /// </summary>
        public int Money
        {
            get
            {
                return m_Money;
            }
        }

        /// <summary>
        /// reward level start
        /// </summary>
        public ushort LevelStart
        {
            get
            {
                return m_LevelStart;
            }
        }
        /// <summary>
        /// reward level end
        /// </summary>
        public ushort LevelEnd
        {
            get
            {
                return m_LevelEnd;
            }
        }

        /// <summary>
        /// reward info list
        /// </summary>
        private List<RewardItemElem> m_RewardInfoList = new List<RewardItemElem>();

        /// <summary>
        /// reward info list, get
        /// </summary>
        public List<RewardItemElem> RewardInfoList
        {
            get
            {
                return m_RewardInfoList;
            }
        }

        /// <summary>
        /// decode
        /// </summary>
        /// <param name="dataIn"></param>
        /// <returns></returns>
        public bool DoDecode(NetReadBuffer dataIn)
        {
            if (dataIn != null)
            {
                { m_nBindMBill = dataIn.GetInt(); }
                { m_Money = dataIn.GetInt(); }
                { m_LevelStart = dataIn.GetUShort(); }
                { m_LevelEnd = dataIn.GetUShort(); }
                ushort rewardItemsCount = dataIn.GetUShort();
                RewardItemElem tmpRewardItemElem = null;
                // The loop index is a byte while the count is a ushort; with 256 or more items i
                // wraps back to 0 and the loop never ends.
                for (byte i = 0; i < rewardItemsCount; ++i)
                {
                    tmpRewardItemElem = new RewardItemElem();
                    {
                        tmpRewardItemElem.doDecode(dataIn); 
                    }
                    m_RewardInfoList.Add(tmpRewardItemElem);
                }
                return true;
            }
            return false;
        }
    }
    

    /// <summary>
    /// Ranking types request
    /// </summary>
    public class GameMsg_C2S_GetRankingTypes : GameMsgBase
    {
        /// <summary>
        /// current page number
        /// </summary>
        public ushort CurrentPage
        {
            private get;
            set;
        }

        /// <summary>
        /// page size
        /// </summary>
        public byte PageSize
        {
            private get;
            set;
        }

		/// <summary>
		/// ranking types request
		/// </summary>
		public GameMsg_C2S_GetRankingTypes() : base(GameMsgType.MSG_C2S_GetRankingTypes)
		{
		}

		/// <summary>
		/// encode
		/// </summary>
		/// <param name="dataOut"></param>
		/// <returns></returns>
		public override bool doEncode(NetWriteBuffer dataOut)
		{
            // Page number first, then page size; the server reads them in this order.
            if(dataOut != null )
            {
                { dataOut.PutUShort(CurrentPage); }
                { dataOut.PutByte(PageSize); }
                return true;
            }
            Debug.LogWarning("NetWriteBuffer is null in GameMsg_C2S_GetRankingTypes");
			return false;
		}
	}
    
	/// <summary>
	/// GameMsg_S2C_GetRankingTypesSuc
	/// </summary>
	public class GameMsg_S2C_GetRankingTypesSuc : GameMsgBase
    {
        /// <summary>
        /// type content lit
        /// </summary>
        private List<CRankingTypeInfo> m_RankingTypeInfos = new List<CRankingTypeInfo>();

        public GameMsg_S2C_GetRankingTypesSuc()
            : base(GameMsgType.MSG_S2C_GetRankingTypesSuc)
        {
        }

        /// <summary>
        /// type content lit, get
        /// </summary>
        public List<CRankingTypeInfo> RankingTypeInfos
        {
            get
            {
                return m_RankingTypeInfos;
            }
        }

        /// <summary>
        /// total
        /// </summary>
        public ushort Total
        {
            get;
            private set;
        }

        /// <summary>
        /// current page
        /// </summary>
        public ushort CurrentPage
        {
            get; set;
        }

		/// <summary>
		/// decode
		/// </summary>
		/// <param name="dataIn"></param>
		/// <returns></returns>
		public override bool doDecode(NetReadBuffer dataIn)
        {
            if (dataIn != null)
            {
                { this.CurrentPage = dataIn.GetUShort(); }
                { this.Total = dataIn.GetUShort(); }
                // At most 255 types fit in one page because the count is a single byte.
                byte tmpDataCount = dataIn.GetByte();
                CRankingTypeInfo tmpItem = null;
                for(byte j =0;j<tmpDataCount;++j)
                {
                    tmpItem = new CRankingTypeInfo();
                    // A failed entry is logged and dropped, but with a non-null buffer DoDecode
                    // always returns true, so this branch only covers a null buffer.
                    if (tmpItem.DoDecode(dataIn))
                    {
                        m_RankingTypeInfos.Add(tmpItem);
                    }
                    else
                    {
                        Debug.LogWarning("The "+j+"th CRankingTypeInfo decode false");
                    }
                }
                return true;
            }
            Debug.LogWarning("NetReadBuffer is null in GameMsg_S2C_GetRankingTypesSuc");
            return false;
        }

		/// <summary>
		/// CreateMsg
		/// </summary>
		/// <returns></returns>
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetRankingTypesSuc();
		}
	}

    /// <summary>
    /// Ranking datas request
    /// </summary>
    public class GameMsg_C2S_GetRankingDatas : GameMsgBase
    {
        /// <summary>
        /// type id
        /// </summary>
        public byte TypeId
        {
            private get;  set;
        }

        /// <summary>
        /// detail type
        /// </summary>
        public byte RankingDetailType
        {
            private get;  set;
        }

        /// <summary>
        /// current page
        /// </summary>
        public ushort CurrentPage
        {
            private get;
            set;
        }

        /// <summary>
        /// page size
        /// </summary>
        public byte PageSize
        {
            private get;
            set;
        }

        /// <summary>
        /// ranking datas request
        /// </summary>
        public GameMsg_C2S_GetRankingDatas() : base(GameMsgType.MSG_C2S_GetRankingDatas)
        {
        }

        /// <summary>
        /// encode
        /// </summary>
        /// <param name="dataOut"></param>
        /// <returns></returns>
        public override bool doEncode(NetWriteBuffer dataOut)
        {
            if (dataOut != null)
            {
                { dataOut.PutByte(TypeId); }
                { dataOut.PutByte(RankingDetailType); }
                { dataOut.PutUShort(CurrentPage); }
                { dataOut.PutByte(PageSize); }

                return true;
            }
            Debug.LogWarning("NetWriteBuffer is null in GameMsg_C2S_GetRankingDatas");
            return false;
        }
    }

    /// <summary>
    /// GameMsg_S2C_GetRankingDatasSuc
    /// </summary>
    public class GameMsg_S2C_GetRankingDatasSuc : GameMsgBase
    {
        /// <summary>
        /// type content lit
        /// </summary>
        private List<CRankingDataInfo> m_RankingDataInfos = new List<CRankingDataInfo>();

        public GameMsg_S2C_GetRankingDatasSuc()
            : base(GameMsgType.MSG_S2C_GetRankingDatasSuc)
        {
        }

        /// <summary>
        /// my ranking
        /// </summary>
        public ushort MyRanking
        {
            get;
            private set;
        }

        /// <summary>
        /// total
        /// </summary>
        public ushort Total
        {
            get;
            private set;
        }

        /// <summary>
        /// current page
        /// </summary>
        public ushort CurrentPage
        {
            get; set;
        }

        /// <summary>
        /// type content lit, get
        /// </summary>
        public List<CRankingDataInfo> RankingDatas
        {
            get
            {
                return m_RankingDataInfos;
            }
        }

        /// <summary>
        /// decode
        /// </summary>
        /// <param name="dataIn"></param>
        /// <returns></returns>
        public override bool doDecode(NetReadBuffer dataIn)
        {
            if (dataIn != null)
            {
                { this.MyRanking = dataIn.GetUShort(); }
                { this.CurrentPage = dataIn.GetUShort(); }
                { this.Total = dataIn.GetUShort(); }
                // The reply carries at most 255 rows per page because the count is one byte.
                byte rankingDatasCount = dataIn.GetByte();
                CRankingDataInfo rankingData = null;
                for (byte i = 0; i < rankingDatasCount; ++i)
                {
                    rankingData = new CRankingDataInfo();
                    { rankingData.DoDecode(dataIn); }
                    m_RankingDataInfos.Add(rankingData);
                }
                return true;
            }
            Debug.LogWarning("NetReadBuffer is null in GameMsg_S2C_GetRankingDatasSuc");
            return false;
        }

        /// <summary>
        /// CreateMsg
        /// </summary>
        /// <returns></returns>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetRankingDatasSuc();
        }
    }

    /// <summary>
    /// Ranking reward info request
    /// </summary>
    public class GameMsg_C2S_GetRankingRewardInfo : GameMsgBase
    {
        /// <summary>
        /// type id
        /// </summary>
        public byte TypeId
        {
            private get;
            set;
        }

        /// <summary>
        /// ranking reward info request
        /// </summary>
        public GameMsg_C2S_GetRankingRewardInfo()
            : base(GameMsgType.MSG_C2S_GetRankingRewardInfo)
        {
        }

        /// <summary>
        /// encode
        /// </summary>
        /// <param name="DataOut"></param>
        /// <returns></returns>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if(DataOut != null)
            {
                DataOut.PutByte(TypeId);
                return true;
            }
            Debug.LogWarning("NetWriteBuffer is null in GameMsg_C2S_GetRankingRewardInfo");
            return false;
        }
    }

    /// <summary>
    /// GameMsg_S2C_GetRankingRewardInfoSuc
    /// </summary>
    public class GameMsg_S2C_GetRankingRewardInfoSuc : GameMsgBase
    {
        /// <summary>
        /// ActivityRewardRules
        /// </summary>
        public string m_RewardRules = string.Empty;

        /// <summary>
        /// rules
        /// </summary>
        public string m_IntegralRules = string.Empty;

        public List<CRankingRewardsInfo> m_RewardsInfoList = new List<CRankingRewardsInfo>();

        public GameMsg_S2C_GetRankingRewardInfoSuc()
            : base(GameMsgType.MSG_S2C_GetRankingRewardInfoSuc)
        {
        }

        /// <summary>
        /// decode
        /// </summary>
        /// <param name="dataIn"></param>
        /// <returns></returns>
        public override bool doDecode(NetReadBuffer dataIn)
        {
            if(dataIn != null)
            {
                {  m_RewardRules = dataIn.GetPerfixString(); }
                { m_IntegralRules = dataIn.GetPerfixString(); }
                // Unlike the per-type item loop, the index here is an int, so the full ushort
                // range of rules can be read.
                ushort tmpRewardsInfoListCount = dataIn.GetUShort();
                CRankingRewardsInfo tmpRewardsInfo = null;
                for (int i = 0; i < tmpRewardsInfoListCount; ++i)
                {
                    tmpRewardsInfo = new CRankingRewardsInfo();
                    { tmpRewardsInfo.DoDecode(dataIn); }
                    m_RewardsInfoList.Add(tmpRewardsInfo);
                }
                return true;
            }
            Debug.LogWarning("NetReadBuffer is null in GameMsg_S2C_GetRankingRewardInfoSuc");
            return false;
        }

        /// <summary>
        /// CreateMsg
        /// </summary>
        /// <returns></returns>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetRankingRewardInfoSuc();
        }
    }
}
