/*
 * Defines the message bodies for item slots, equipment, currency and stat refreshes, box and
 * package openings, and clothing groups. Each class binds itself to a GameMsgType through its base
 * constructor, and most also provide a static CreateMsg factory. Server-to-client classes override
 * doDecode and read fields from a NetReadBuffer in a fixed positional order, while
 * client-to-server classes override doEncode and write to a NetWriteBuffer. Variable-length parts
 * are a ushort count followed by that many records. Item payloads are built by
 * CItemBase.CreateItem from an item type; the item then decodes its own fields and gets its column
 * and index stamped on afterwards. Because every read is positional, changing a field's order or
 * width shifts all later fields unless the peer changes in step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;

namespace PrideLor.Client.Network.Item
{
	/// <summary>
	/// One per-item error entry in a clothing-group reply: a 32-bit item id followed by its error
	/// text, read in that order.
	/// </summary>
	public class ClothGroupErrorInfo
	{
		public UInt32  m_nItemID;
		public string  m_strError = string.Empty;
		
		public ClothGroupErrorInfo()
		{
		}
		
		public void DoDecode(NetReadBuffer DataIn)
		{
			m_nItemID = DataIn.GetUInt();
			m_strError = DataIn.GetPerfixString();
		}
	};

	/// <summary>
	/// One entry of a clothing group, laid out as a type byte followed by a 32-bit item id.
	/// DoDecode and DoEncode use the same order, so a change to one must be mirrored in the other.
	/// </summary>
	public class ClothGroupItemInfo
	{
		public byte 	m_nType;
		public UInt32   m_nItemID;
		
		public ClothGroupItemInfo()
		{
		}
		
		public void DoDecode(NetReadBuffer DataIn)
		{
			m_nType	 = DataIn.GetByte();
			m_nItemID = DataIn.GetUInt();
		}
		
		public void DoEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutByte(m_nType);
			DataOut.PutUInt(m_nItemID);
		}
	};

	/// <summary>
	/// One clothing group as sent by the server: group id byte, name string and ushort level
	/// requirement, then a ushort count and that many ClothGroupItemInfo entries.
	/// </summary>
	public class ClothGroupInfo
	{
		public byte   m_nGroupID;
		public string m_strGroupName = string.Empty;
        public UInt16 m_nVipLevReq;
		public List<ClothGroupItemInfo> m_listClothInfo = new List<ClothGroupItemInfo>();

		public ClothGroupInfo()
		{
		}
		
		public void DoDecode(NetReadBuffer DataIn)
		{
			m_nGroupID = DataIn.GetByte();
			m_strGroupName = DataIn.GetPerfixString();
            m_nVipLevReq = DataIn.GetUShort();
			// The entry count is read right before the entries. With 0, no entries are read and
			// m_listClothInfo keeps whatever it already held.
			UInt16 num = DataIn.GetUShort();
			for(int i = 0; i < num; i++)
			{
				ClothGroupItemInfo itemInfo = new ClothGroupItemInfo();
				itemInfo.DoDecode(DataIn);
				m_listClothInfo.Add(itemInfo);
			}
		}
	};

    /// <summary>
    /// Refreshes one or more slots of a single column that all share one item type. nDicItems maps
    /// slot index to the decoded item, and a null value marks a slot that holds nothing.
    /// </summary>
    public class GameMsg_S2C_RefreshItem : GameMsgBase
    {
        public UInt32 nItemType;
        public UInt16 nColumn;
        public Dictionary<UInt16, CItemBase> nDicItems = new Dictionary<UInt16, CItemBase>();

        public GameMsg_S2C_RefreshItem() : base(GameMsgType.MSG_S2C_RefreshItem)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                // Header order is item type, column, then entry count. Every entry that follows is
                // decoded with this nItemType and nColumn.
                nItemType = DataIn.GetUInt();
                nColumn = DataIn.GetUShort();
                UInt16 num = DataIn.GetUShort();
                // Cleared before filling so that a reused instance holds only this message's
                // entries.
                nDicItems.Clear();
                for (int i = 0; i < num; i++)
                {
                    UInt16 nIndex = 0;
                    CItemBase itemBase = null;
                    nIndex = DataIn.GetUShort();
                    // Only a flag of exactly 1 means an item body follows. Any other value leaves
                    // itemBase null, yet the index is still added below with a null value.
                    byte bExist = DataIn.GetByte();
                    if (bExist == 1)
                    {
                        // CreateItem returns null for a type it cannot build. In that case the
                        // entry is reported on the Item_BugReport channel and skipped without
                        // adding its index.
                        itemBase = CItemBase.CreateItem(nItemType);
                        if (itemBase != null)
                        {
                            itemBase.doDecode(DataIn);
                            // Set after doDecode, so the column and index from the message header
                            // win over anything the item's own decode stored there.
                            itemBase.m_nColumn = nColumn;
                            itemBase.m_nIndex = nIndex;
                        }
                        else
                        {
                            string str = "GameMsg_S2C_RefreshItem Decode Error_ItemType: " + nItemType + " Not Exist in iteminfo";
                            Messenger<string>.Broadcast("Item_BugReport", str, MessengerMode.DONT_REQUIRE_LISTENER);
                            continue;
                        }
                    }

                    // A repeated index keeps the first entry and logs an error. For example,
                    // entries for index 4 and then index 4 again store the first one and log "same
                    // index: 4".
                    if (!nDicItems.ContainsKey(nIndex))
                    {
                        nDicItems.Add(nIndex, itemBase);
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("GameMsg_S2C_RefreshItem can not be the same index: " + nIndex + " nColumn:" + nColumn);
                    }
                }
                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshItem();
        }

        /// <summary>
        /// Fills the message locally rather than from the network. Each call overwrites nItemType
        /// and nColumn, so all added items end up tagged with the last type and column passed.
        /// Dictionary.Add throws ArgumentException if index is already present.
        /// </summary>
        public void CopyItem(UInt32 itemType, UInt16 column, UInt16 index, CItemBase itemBase)
        {
            nItemType = itemType;
            nColumn = column;
            nDicItems.Add(index, itemBase);
        }
    }

    /// <summary>
    /// Batch refresh: a ushort count followed by that many RefreshItemInfo records. Each record
    /// carries its own column, index and item type, unlike GameMsg_S2C_RefreshItem, where one type
    /// and one column cover every entry.
    /// </summary>
    public class GameMsg_S2C_BatchRefreshItem : GameMsgBase
    {
         public UInt16 m_nCount;
         public List<RefreshItemInfo> m_ListRefreshItemInfo = new List<RefreshItemInfo>();

        public GameMsg_S2C_BatchRefreshItem() : base(GameMsgType.MSG_S2C_BatchRefreshItem)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // m_nCount holds the count read from the wire; the records decoded after it are
            // appended to m_ListRefreshItemInfo.
            m_nCount = DataIn.GetUShort();
            for (int i = 0; i < m_nCount; i++)
            {
                RefreshItemInfo itemInfo = new RefreshItemInfo();
                itemInfo.DoDecode(DataIn);
                m_ListRefreshItemInfo.Add(itemInfo);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BatchRefreshItem();
        }
    }

    /// <summary>
    /// Failure reply to an item use, carrying only a single error byte.
    /// </summary>
    public class GameMsg_S2C_UseItemFailed : GameMsgBase
    {
        public byte m_nErrorCode;

        public GameMsg_S2C_UseItemFailed()
            : base(GameMsgType.MSG_S2C_UseItemFailed)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UseItemFailed();
        }
    }

    /// <summary>
    /// Refreshes one slot belonging to the role given by nRoleID. Unlike GameMsg_S2C_RefreshItem,
    /// the role id and item type come before column and index, and the result is a single item, not
    /// a dictionary.
    /// </summary>
    public class GameMsg_S2C_RefreshItemForOther : GameMsgBase
    {
        public UInt32 nRoleID = 0;
        public UInt32 nItemType;
        public UInt16 nColumn;
        public UInt16 nIndex;
        public CItemBase m_aItem;

        public GameMsg_S2C_RefreshItemForOther()
            : base(GameMsgType.MSG_S2C_RefreshItemForOtherNew)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                nRoleID = DataIn.GetUInt();
                nItemType = DataIn.GetUInt();
                nColumn = DataIn.GetUShort();
                nIndex = DataIn.GetUShort();
                // m_aItem stays null when the flag isn't 1 or when CreateItem can't build the
                // type; the second case also reports on Item_BugReport. true is returned either
                // way, so callers must test m_aItem themselves.
                byte bExist = DataIn.GetByte();
                if (bExist == 1)
                {
                    CItemBase itemBase = CItemBase.CreateItem(nItemType);
                    if (itemBase != null)
                    {
                        itemBase.doDecode(DataIn);
                        itemBase.m_nColumn = nColumn;
                        itemBase.m_nIndex = nIndex;
                        m_aItem = itemBase;
                    }
                    else
                    {
                        string str = "GameMsg_S2C_RefreshItem Decode Error_ItemType: " + nItemType + " Not Exist in iteminfo";
                        Messenger<string>.Broadcast("Item_BugReport", str, MessengerMode.DONT_REQUIRE_LISTENER);
                    }
                }
                return true;
            }

            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshItemForOther();
        }
    }

    /// <summary>
    /// Request to use the item at a column and index. Written as column, index, then nDesRoleID,
    /// which stays 0 unless a target role is set.
    /// </summary>
    public class GameMsg_C2S_UseItem : GameMsgBase
    {
        public UInt16 nColumn;
        public UInt16 nIndex;
        public UInt32 nDesRoleID = 0;
        public GameMsg_C2S_UseItem()
            : base(GameMsgType.MSG_C2S_UseItem)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutUShort(nColumn);
                DataOut.PutUShort(nIndex);
                DataOut.PutUInt(nDesRoleID);
                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_UseItem();
        }
    }

    /// <summary>
    /// Sends equipment changes taken from itemList. The array must be assigned before encoding and
    /// have at least 21 rows and 2 columns; slot numbers run from 0 to 20.
    /// </summary>
    public class GameMsg_C2S_ChangeEquip : GameMsgBase
    {
        public short[,] itemList;

        public GameMsg_C2S_ChangeEquip()
            : base(GameMsgType.MSG_C2S_ChangeEquipItem)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            for (short i = 0; i < 21; ++i)
            {
                // A slot is sent only if neither of its two values is -1. Each sent slot is
                // written as three shorts: the slot number i, then itemList[i,0] and
                // itemList[i,1]. For example, if only row 3 holds (1, 7), the body is 3, 1, 7.
                if ((itemList[i, 0] != -1) && (itemList[i, 1] != -1))
                {
                    DataOut.PutShort(i);
                    DataOut.PutShort(itemList[i, 0]);
                    DataOut.PutShort(itemList[i, 1]);
                }
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ChangeEquip();
        }
    }

    /// <summary>
    /// Equipment state of one role across all 21 slots, decoded in slot order. m_EquipChange[i]
    /// tells whether slot i changed, and m_EquipList[i] holds the newly decoded item or null.
    /// </summary>
    public class GameMsg_S2C_ChangeEquip : GameMsgBase
    {
        public UInt32 m_RoleID = 0;//角色ID
        public CEquipItem[] m_EquipList = new CEquipItem[21];
        public bool[] m_EquipChange = new bool[21];

        public GameMsg_S2C_ChangeEquip()
            : base(GameMsgType.MSG_S2C_ChangeEquipItem)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoleID = DataIn.GetUInt();
            CEquipItem equip = null;
            byte changeFlag = 0;
            UInt32 type = 0;
            // Every one of the 21 slots starts with its own flag byte, so this loop count must
            // match the sender's slot count exactly.
            for (int i = 0; i < 21; ++i)
            {
                // Reset on each pass so a slot without a new item is stored as null, not as the
                // previous slot's item.
                equip = null;

                changeFlag = DataIn.GetByte();
                if (changeFlag == 2)//更换了
                {
                    m_EquipChange[i] = true;
                    type = DataIn.GetUInt();
                    // The cast assumes the created item is a CEquipItem. A different CItemBase
                    // subtype throws InvalidCastException here, while a null result passes through
                    // the cast unchanged.
                    equip = (CEquipItem)CItemBase.CreateItem(type);
                    // An item type missing from the local item table leaves the slot empty; its
                    // body is still read, so the slots after it stay lined up.
                    (equip ?? new CEquipItem()).doDecode(DataIn);
                }
                else if (changeFlag == 1)	// 卸下装备
                    m_EquipChange[i] = true;
                else
                    m_EquipChange[i] = false;

                // equip is null for every flag other than 2. A caller must therefore check
                // m_EquipChange to tell a changed-to-empty slot from an unchanged one.
                m_EquipList[i] = equip;
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeEquip();
        }
    }

    public class GameMSG_S2C_ChangeEquipItemFail : GameMsgBase
    {
        public UInt16 m_nColumn;
        public UInt16 m_nIndex;
        public byte m_nError;

        public GameMSG_S2C_ChangeEquipItemFail()
            : base(GameMsgType.MSG_S2C_ChangeEquipItemFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // On the wire the error byte comes before the column and index.
            m_nError = DataIn.GetByte();
            m_nColumn = DataIn.GetUShort();
            m_nIndex = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_ChangeEquipItemFail();
        }
    }

    /// <summary>
    /// Request to remove the item at a column and index, written as two ushorts in that order.
    /// </summary>
    public class GameMsg_C2S_ItemRemove : GameMsgBase
    {
        public UInt16 nColumn;
        public UInt16 nIndex;

        public GameMsg_C2S_ItemRemove()
            : base(GameMsgType.MSG_C2S_ItemRemove)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutUShort(nColumn);
                DataOut.PutUShort(nIndex);
                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ItemRemove();
        }
    }

    /// <summary>
    /// Request concerning a column's grid, written as the column and then nAddIndex, both as
    /// ushort.
    /// </summary>
    public class GameMsg_C2S_ItemColumn : GameMsgBase
    {
        public UInt16 nColumn;
        public UInt16 nAddIndex;

        public GameMsg_C2S_ItemColumn()
            : base(GameMsgType.MSG_C2S_ItemColumn)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (DataOut != null)
            {
                DataOut.PutUShort(nColumn);
                DataOut.PutUShort(nAddIndex);
                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ItemColumn();
        }
    }

    public class GameMsg_S2C_ItemColumn : GameMsgBase
    {
        public byte nResult;
        public UInt16 nColumn;
        public UInt16 nTotalGridNum;
        public string szError = string.Empty;

        public GameMsg_S2C_ItemColumn()
            : base(GameMsgType.MSG_S2C_ItemColumn)
        {
        }

        /// <summary>
        /// Reads a result byte, the column, the total grid count and an error string, in that
        /// order. The string is read whatever nResult holds.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                nResult = DataIn.GetByte();
                nColumn = DataIn.GetUShort();
                nTotalGridNum = DataIn.GetUShort();
                szError = DataIn.GetPerfixString();
                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ItemColumn();
        }
    }

    public class GameMsg_S2C_RefreshMoney : GameMsgBase
    {
        public UInt32 nMoney;

        public GameMsg_S2C_RefreshMoney()
            : base(GameMsgType.MSG_S2C_RefreshMoney)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                nMoney = DataIn.GetUInt();
                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshMoney();
        }
    }

    public class GameMsg_S2C_RefreshPt : GameMsgBase
    {
        public UInt32 nPt;
		/// <summary>
		/// Decoded right after nPt as a second uint.
		/// </summary>
		public UInt32 m_nMCoinCount;

        public GameMsg_S2C_RefreshPt()
            : base(GameMsgType.MSG_S2C_RefreshPt)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                nPt = DataIn.GetUInt();
				m_nMCoinCount = DataIn.GetUInt();
                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshPt();
        }
    }

    public class GameMsg_S2C_RefreshPtBind : GameMsgBase
    {
        public UInt32 nPtBind;

        public GameMsg_S2C_RefreshPtBind()
            : base(GameMsgType.MSG_S2C_RefreshPtBind)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                nPtBind = DataIn.GetUInt();
                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshPtBind();
        }
    }

    public class GameMsg_S2C_RefreshExp : GameMsgBase
    {
        public UInt32 nExp;

        public GameMsg_S2C_RefreshExp()
            : base(GameMsgType.MSG_S2C_RefreshExp)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                nExp = DataIn.GetUInt();
                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshExp();
        }
    }

    public class GameMsg_S2C_RefreshChange : GameMsgBase
    {
        public UInt32 nChange;

        public GameMsg_S2C_RefreshChange()
            : base(GameMsgType.MSG_S2C_RefreshChange)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                nChange = DataIn.GetUInt();
                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshChange();
        }
    }

    public class GameMsg_S2C_RefreshLevel : GameMsgBase
    {
        public UInt16 nLevel;
        public UInt32 nExp;
        public int nFunID;

        public GameMsg_S2C_RefreshLevel()
            : base(GameMsgType.MSG_S2C_RefreshLevel)
        {
        }

        /// <summary>
        /// Field order is a ushort level, a uint experience value, then a signed int nFunID.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                nLevel = DataIn.GetUShort();
                nExp = DataIn.GetUInt();
                nFunID = DataIn.GetInt();
                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshLevel();
        }
    }

    public class GameMsg_S2C_RefreshHot : GameMsgBase
    {
        public uint m_nHot = 0;

        public GameMsg_S2C_RefreshHot()
            : base(GameMsgType.MSG_S2C_RefreshHot)
        {
            m_nHot = 0;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshHot();
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_nHot = DataIn.GetUInt();
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Each record pairs a RewardItemElem with a uint count. m_ItemList[i] and m_ItemCount[i]
    /// belong together, so the two lists must be read and changed in step.
    /// </summary>
    public class GameMsg_S2C_SimulateBoxItem : GameMsgBase
    {
        public List<RewardItemElem> m_ItemList = new List<RewardItemElem>();
        public List<uint> m_ItemCount = new List<uint>();

        public GameMsg_S2C_SimulateBoxItem()
            : base(GameMsgType.MSG_S2C_SimulateBoxItem)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SimulateBoxItem();
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                UInt16 nItemNum = DataIn.GetUShort();
                // The loop counts nItemNum down to zero, so a count of 0 reads nothing.
                for (; nItemNum > 0; --nItemNum)
                {
                    RewardItemElem item = new RewardItemElem();
                    item.doDecode(DataIn);
                    m_ItemList.Add(item);
                    UInt32 nCount = DataIn.GetUInt();
                    m_ItemCount.Add(nCount);
                }
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// One exchange entry: a money-type byte, a uint value, then a RewardItemElem.
    /// </summary>
    public class EqualizeInfo
    {
        public ItemNumerical_Type m_eMoneyType;
        public uint m_nValue;
        public RewardItemElem m_rewardItem;

        public EqualizeInfo()
        { }

        public void doDecode(NetReadBuffer DataIn)
        {
            // The byte is cast straight to ItemNumerical_Type with no range check, so any byte
            // value yields an enum value, defined or not.
            m_eMoneyType = (ItemNumerical_Type)DataIn.GetByte();
            m_nValue = DataIn.GetUInt();
            m_rewardItem = new RewardItemElem();
            m_rewardItem.doDecode(DataIn);
        }
    }

    public class GameMSG_S2C_EqualizeResult : GameMsgBase
    {
        /// <summary>
        /// Stays null until a non-zero count is decoded, so callers must test for null rather than
        /// for an empty list.
        /// </summary>
        public List<EqualizeInfo> m_ExchangeItemList;
        public GameMSG_S2C_EqualizeResult()
            : base(GameMsgType.MSG_S2G_EqualizeResult)
        {

        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_EqualizeResult();
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                ushort itemNum = DataIn.GetUShort();
                if (itemNum != 0)
                    m_ExchangeItemList = new List<EqualizeInfo>();

                for (int i = 0; i < itemNum; ++i)
                {
                    EqualizeInfo equalizeInfo = new EqualizeInfo();
                    equalizeInfo.doDecode(DataIn);
                    m_ExchangeItemList.Add(equalizeInfo);
                }
                return true;
            }

            return false;
        }

    }
   
    /// <summary>
    /// Header of an int count and a uint type id, followed by a ushort-counted list of
    /// RewardItemElem rewards.
    /// </summary>
    public class GameMSG_S2C_OpenBoxResult : GameMsgBase
    {
        public int m_Count;
        public UInt32 m_typeID;
        public List<RewardItemElem> m_ItemList = new List<RewardItemElem>();

        public GameMSG_S2C_OpenBoxResult()
            : base(GameMsgType.MSG_S2C_OpenBoxResult)
        {

        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_OpenBoxResult();
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_Count = DataIn.GetInt();
                m_typeID = DataIn.GetUInt();
                UInt16 nItemNum = DataIn.GetUShort();
                for (; nItemNum > 0; --nItemNum)
                {
                    RewardItemElem item = new RewardItemElem();
                    item.doDecode(DataIn);
                    m_ItemList.Add(item);
                }
                return true;
            }

            return false;
        }

    }

    /// <summary>
    /// Same layout as GameMSG_S2C_OpenBoxResult, with two ints inserted before the reward count:
    /// m_Money first, then m_BindMCoin.
    /// </summary>
    public class GameMSG_S2C_OpenPackageResult : GameMsgBase
    {
        public int m_Count;
        public UInt32 m_typeID;
        public int m_Money;
        public int m_BindMCoin;
        public List<RewardItemElem> m_ItemList = new List<RewardItemElem>();

        public GameMSG_S2C_OpenPackageResult()
            : base(GameMsgType.MSG_S2C_OpenPackageResult)
        {

        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_OpenPackageResult();
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_Count = DataIn.GetInt();
                m_typeID = DataIn.GetUInt();
                m_Money = DataIn.GetInt();
                m_BindMCoin = DataIn.GetInt();
                UInt16 nItemNum = DataIn.GetUShort();
                for (; nItemNum > 0; --nItemNum)
                {
                    RewardItemElem item = new RewardItemElem();
                    item.doDecode(DataIn);
                    m_ItemList.Add(item);
                }
                return true;
            }

            return false;
        }
    }

    public class GameMsg_S2C_SynExtendItemBinData : GameMsgBase
    {
        public UInt16 m_nBinDataSize;
        public Byte[] m_szExtendItemBinData;

        public GameMsg_S2C_SynExtendItemBinData() : base(GameMsgType.MSG_S2C_SynExtendItemBinData)
        {
		}

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SynExtendItemBinData();
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                // The bytes are kept as they arrive; this class does no further parsing.
                m_szExtendItemBinData = DataIn.GetFixLenBytes();
                return true;
            }

            return false;
        }
    }
    
    

    /// <summary>
    /// A current-group byte, then a ushort count of ClothGroupInfo records, each of which reads its
    /// own nested item list.
    /// </summary>
    public class GameMsg_S2C_GetClothGroups : GameMsgBase
	{  
        public byte m_nCurGroup;
        public List<ClothGroupInfo> m_listClothGroup = new List<ClothGroupInfo>();
		
		public GameMsg_S2C_GetClothGroups() : base(GameMsgType.MSG_S2C_GetClothGroups)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nCurGroup = DataIn.GetByte();
			UInt16 num = DataIn.GetUShort();
			for(int i = 0; i < num; i++)
			{
				ClothGroupInfo groupInfo = new ClothGroupInfo();
				groupInfo.DoDecode(DataIn);
				m_listClothGroup.Add(groupInfo);
			}

			return true;
		}

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetClothGroups();
        }
	};
	
	/// <summary>
	/// Sends a single byte, the chosen group. DataOut is not null-checked, so it must be non-null.
	/// </summary>
	public class GameMsg_C2S_SelectClothGroup : GameMsgBase
	{  
        public byte m_nSelectGroup;	
        
        public GameMsg_C2S_SelectClothGroup() : base(GameMsgType.MSG_C2S_SelectClothGroup)
		{
		}
		
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutByte(m_nSelectGroup);		
			return true;
		}
	};
	
	/// <summary>
	/// Reply to a group selection: group byte, error string, then a ushort-counted list of per-item
	/// errors.
	/// </summary>
	public class GameMsg_S2C_SelectClothGroupRes : GameMsgBase
	{  
        public byte m_nSelectGroup;	
        public string m_strError = string.Empty;	
        public List<ClothGroupErrorInfo> m_listClothError = new List<ClothGroupErrorInfo>();
        
        public GameMsg_S2C_SelectClothGroupRes() : base(GameMsgType.MSG_S2C_SelectClothGroupRes)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nSelectGroup = DataIn.GetByte();
			m_strError = DataIn.GetPerfixString();
			UInt16 num = DataIn.GetUShort();
			for(int i = 0; i < num; i++)
			{
				ClothGroupErrorInfo errorInfo = new ClothGroupErrorInfo();
				errorInfo.DoDecode(DataIn);
				m_listClothError.Add(errorInfo);
			}
			return true;
		}

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SelectClothGroupRes();
        }
	};
	
	/// <summary>
	/// Sends a group's contents: the group byte, the list count as a ushort, then each entry in
	/// list order via ClothGroupItemInfo.DoEncode.
	/// </summary>
	public class GameMsg_C2S_UpdateClothGroup : GameMsgBase
	{  
        public byte m_nUpdateGroup;
        public List<ClothGroupItemInfo> m_listClothItem = new List<ClothGroupItemInfo>();
        	   	
        public GameMsg_C2S_UpdateClothGroup() : base(GameMsgType.MSG_C2S_UpdateClothGroup)
		{
		}
		
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutByte(m_nUpdateGroup);	
			// The count is written before the entries so the receiver knows how many to read. The
			// (ushort) cast keeps only the low 16 bits of Count.
			DataOut.PutUShort((ushort)m_listClothItem.Count);
			for(int i=0; i<m_listClothItem.Count; i++)
			{
				m_listClothItem[i].DoEncode(DataOut);
			}
			return true;
		}
	};
	
	/// <summary>
	/// Two counted lists follow the header back to back: first the error entries, then the group's
	/// items.
	/// </summary>
	public class GameMsg_S2C_UpdateClothGroupRes : GameMsgBase
	{  
        public byte m_nUpdateGroup;	
        public string m_strError = string.Empty;	
        public List<ClothGroupErrorInfo> m_listClothError = new List<ClothGroupErrorInfo>();
        public List<ClothGroupItemInfo> m_listClothInfo = new List<ClothGroupItemInfo>();
        
        public GameMsg_S2C_UpdateClothGroupRes() : base(GameMsgType.MSG_S2C_UpdateClothGroupRes)
		{
		}

		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nUpdateGroup = DataIn.GetByte();
			m_strError = DataIn.GetPerfixString();
			UInt16 num = DataIn.GetUShort();
			for(int i = 0; i < num; i++)
			{
				ClothGroupErrorInfo errorInfo = new ClothGroupErrorInfo();
				errorInfo.DoDecode(DataIn);
				m_listClothError.Add(errorInfo);
			}
			// num is reused for the second count, which can only be read after every error entry
			// has been consumed.
			num = DataIn.GetUShort();
			for(int i = 0; i < num; i++)
			{
				ClothGroupItemInfo itemInfo = new ClothGroupItemInfo();
				itemInfo.DoDecode(DataIn);
				m_listClothInfo.Add(itemInfo);
			}
			
			return true;
		}

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateClothGroupRes();
        }
	};
	
	public class GameMsg_C2S_UpdateClothGroupName : GameMsgBase
	{  
        public byte m_nUpdateGroup;	
        public string m_strNewName = string.Empty;	
        
        public GameMsg_C2S_UpdateClothGroupName() : base(GameMsgType.MSG_C2S_UpdateClothGroupName)
		{
		}
		
		/// <summary>
		/// Writes the group byte, then the new name.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutByte(m_nUpdateGroup);	
			DataOut.PutString(m_strNewName);		
			return true;
		}
	};
	
	public class GameMsg_S2C_UpdateClothGroupNameRes : GameMsgBase
	{  
        public byte m_nUpdateGroup;	
        public string m_strError = string.Empty;	
        public string m_strNewName = string.Empty;	
        
        public GameMsg_S2C_UpdateClothGroupNameRes() : base(GameMsgType.MSG_S2C_UpdateClothGroupNameRes)
		{
		}

		/// <summary>
		/// Reads two strings after the group byte: the error text first, then the new name.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nUpdateGroup = DataIn.GetByte();
			m_strError = DataIn.GetPerfixString();
			m_strNewName = DataIn.GetPerfixString();
			return true;
		}

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateClothGroupNameRes();
        }
	};

    public class GameMsg_S2C_RefreshTransformID : GameMsgBase
    {
        /// <summary>
        /// Decoded as a signed int.
        /// </summary>
        public int m_TransformID;
        public GameMsg_S2C_RefreshTransformID()
            : base(GameMsgType.MSG_S2C_RefreshTransformID)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_TransformID = DataIn.GetInt();
                return true;
            }
            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshTransformID();
        }
    }
	
	public class GameMsg_C2S_GetAllBuff : GameMsgBase
	{
        public GameMsg_C2S_GetAllBuff() : base(GameMsgType.MSG_C2S_GetAllBuff)
		{
		}
		
		/// <summary>
		/// Request with an empty body: nothing is written and success is reported.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}
}
