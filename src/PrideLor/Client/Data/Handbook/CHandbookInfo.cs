/*
 * Defines the handbook's static records and the manager that loads and indexes them from one
 * binary stream. Each record type reads its own fields through IXQFileLoadable.Load.
 * CHandbookInfoMgr.Load reads four sections in a fixed order: handbook items, attribute types,
 * place fashion values and effect stones. It builds lookup dictionaries from these and closes the
 * stream. Most lookups return an empty string, an empty list, 0 or null when a key is missing.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;


namespace PrideLor.Client.Data.Handbook
{
    using UnityEngine;

    /// <summary>
    /// One handbook entry, identified by its item type.
    /// </summary>
    public class CHandbookInfo : IStaticDataBase,IXQFileLoadable
	{
        /// <summary>
        /// Not read from the stream. CHandbookInfoMgr sets it through SetHandbookSortID while
        /// loading.
        /// </summary>
        public ushort SortID;
		public uint mItemType;
		public string mStrGetWay = string.Empty;
		public List<uint> mListRecommendedGroups = new List<uint>();
		public byte mEffectLevel;
		public ClothAttributeInfo m_clothAttr;
        /// <summary>
        /// Not set by Load.
        /// </summary>
        public uint m_nTopAttrValue;
        public uint m_nFashionValue;

		public CHandbookInfo()
		{
		}
        
        public uint ID
        {
            get { return this.mItemType; }
        }

		/// <summary>
		/// Field order in the stream: item type, a ushort-length way-to-get text, a ushort count
		/// followed by that many group uints, the effect level byte, an attribute scheme byte with
		/// its uint value, and the fashion value.
		/// </summary>
		public bool Load(XQFileStream xFs)
	    {
			this.mItemType = xFs.ReadUInt();
			ushort lenth = xFs.ReadUShort();
			xFs.ReadString(ref this.mStrGetWay, lenth);
			
			ushort len2 = xFs.ReadUShort();
			for (int i = 0; i < len2; i++)
			{
				// Appends to the existing list, so loading the same object twice would repeat the
				// groups.
				mListRecommendedGroups.Add(xFs.ReadUInt());
			}
			
			this.mEffectLevel = xFs.ReadByte();
            
            byte nAttrSheme = xFs.ReadByte();
            uint nAttrValue = xFs.ReadUInt();
            this.m_clothAttr = new ClothAttributeInfo(nAttrSheme, nAttrValue);
           
            this.m_nFashionValue = xFs.ReadUInt();

	        return true;
	    }

		public override string ToString()
		{
			return string.Format("ID : {0},EffectLelve : {1}", mItemType, mEffectLevel);
		}
	}

    public class AttributeTypeInfo : IStaticDataBase, IXQFileLoadable
    {
        public byte m_nAttrID;                                  //属性编号
        public string m_strAttrName = string.Empty;         //属性名称
        public string m_strAttrSpriteName = string.Empty;   //属性图片名字
        public byte m_nAttrGruop;                               //属性组编号

        public AttributeTypeInfo()
        { }

        public uint ID
        {
            get { return this.m_nAttrID; }
        }

        public bool Load(XQFileStream xFs)
        {
            this.m_nAttrID = xFs.ReadByte();
            ushort lenth = xFs.ReadUShort();
            xFs.ReadString(ref this.m_strAttrName, lenth);

            lenth = xFs.ReadUShort();
            xFs.ReadString(ref this.m_strAttrSpriteName, lenth);

            this.m_nAttrGruop = xFs.ReadByte();
            return true;
        }
    }

    public class EffectStoneInfo : IStaticDataBase, IXQFileLoadable
    {
        public byte m_nEffectLevel;                                  //效果等级
        public uint m_nEffectValue;                                  //效果加成

        public EffectStoneInfo()
        { }

        public uint ID
        {
            get { return this.m_nEffectLevel; }
        }

        public bool Load(XQFileStream xFs)
        {
            this.m_nEffectLevel = xFs.ReadByte();
            this.m_nEffectValue = xFs.ReadUInt();   
            return true;
        }
    }

    public class AttributeValueLevelInfo : IStaticDataBase, IXQFileLoadable
    {
        public byte m_nLevelID;                                  //等级编号
        public uint m_nMaxValue;                                  //等级上限

        public AttributeValueLevelInfo()
        { }

        /// <summary>
        /// The ID is one more than the stored level. Level 0 has ID 1, and level 255 gives 256
        /// because the addition is done as int and does not wrap.
        /// </summary>
        public uint ID
        {
            get { return (uint)(this.m_nLevelID + 1); }
        }

        public bool Load(XQFileStream xFs)
        {
            this.m_nLevelID = xFs.ReadByte();
            this.m_nMaxValue = xFs.ReadUInt();
            return true;
        }
    }

    /// <summary>
    /// Loaded into the manager's list but not indexed or read by any lookup in this class.
    /// </summary>
    public class PlaceFashionInfo : IStaticDataBase, IXQFileLoadable
    {
        public uint m_Place;                                     //地方属性编号
        public List<uint> m_FashionValue = new List<uint>();      //时尚度加成列表
        public PlaceFashionInfo()
        { }

        public uint ID
        {
            get { return this.m_Place; }
        }

        public bool Load(XQFileStream xFs)
        {
            this.m_Place = xFs.ReadUInt();

            ushort len = xFs.ReadUShort();
            uint nFashionValue = 0;
            for (int i = 0; i < len; i++)
            {
                nFashionValue = xFs.ReadUInt();
                this.m_FashionValue.Add(nFashionValue); 
            }
                  
            return true;
        }

    }

    /// <summary>
    /// Only m_dicHandBookInfo is keyed by handbook item. The attribute dictionaries group attribute
    /// IDs and sprite names by group number. Effect stone bonuses are keyed by effect level.
    /// </summary>
    public class CHandbookInfoMgr : StaticDataMgrBase
    {
        private List<CHandbookInfo> mListHandbookInfo = new List<CHandbookInfo>();
        public List<CHandbookInfo> ListHandbookInfo { get { return this.mListHandbookInfo; } }


        private Dictionary<uint, CHandbookInfo> m_dicHandBookInfo = new Dictionary<uint, CHandbookInfo>();
        private Dictionary<byte, AttributeTypeInfo> m_dicAttrTypeInfo = new Dictionary<byte, AttributeTypeInfo>();

        //属性组合
        private Dictionary<byte, List<byte>> m_dicAttrGroup = new Dictionary<byte, List<byte>>();
        //属性图片
        private Dictionary<byte, List<string>> m_dicAttrSpriteName = new Dictionary<byte, List<string>>();

        //属性等级增加值
        private Dictionary<byte, uint> m_dicEffectStoneInfo = new Dictionary<byte, uint>();
           
        private List<PlaceFashionInfo> m_PlaceFashionList = new List<PlaceFashionInfo>();

		/// <summary>
		/// Returns true even when the stream is null or not open, in which case nothing is loaded
		/// and nothing is closed.
		/// </summary>
		public bool Load(XQFileStream xFs)
		{
			if (null == xFs || !xFs.IsOpen())
			{
				return true;
			}
            // SetHandbookSortID is called for each loaded record so that its SortID receives the
            // ushort value _Load passes in.
            _Load<CHandbookInfo>(xFs, mListHandbookInfo, SetHandbookSortID);
			uint key = 0;
			for (int i = 0; i < this.mListHandbookInfo.Count; i++)
			{
				key = this.mListHandbookInfo[i].mItemType;
				if (this.m_dicHandBookInfo.ContainsKey(key))
				{
					// A repeated item type is logged, and the first record keeps the key. The list
					// still holds both records.
					Debug.LogError("CHandbookInfo load Faile,SameKey in dic, itemType is " + key);
				}
				else
				{
					this.m_dicHandBookInfo.Add(key, this.mListHandbookInfo[i]);
				}
			}

            List<AttributeTypeInfo> lst = new List<AttributeTypeInfo>();
            this._Load<AttributeTypeInfo>(xFs, lst);
            for(int i = 0; i < lst.Count; ++i)
            {
                AttributeTypeInfo pInfo = lst[i];
                if (null != pInfo)
                {
                    // Dictionary.Add throws on a repeated attribute ID, which stops the rest of
                    // the load.
                    this.m_dicAttrTypeInfo.Add(pInfo.m_nAttrID, pInfo);
                    if (!this.m_dicAttrGroup.ContainsKey(pInfo.m_nAttrGruop))
                    {
                        // IDs and sprite names are appended to their group lists in the same
                        // order. Index i of a group's sprite list therefore belongs to index i of
                        // its ID list.
                        this.m_dicAttrGroup.Add(pInfo.m_nAttrGruop, new List<byte>() { pInfo.m_nAttrID });
                    }
                    else
                    {
                        this.m_dicAttrGroup[pInfo.m_nAttrGruop].Add(pInfo.m_nAttrID);
                    }
                    if (!this.m_dicAttrSpriteName.ContainsKey(pInfo.m_nAttrGruop))
                    {
                        this.m_dicAttrSpriteName.Add(pInfo.m_nAttrGruop, new List<string>() { pInfo.m_strAttrSpriteName});
                    }
                    else
                    {
                        this.m_dicAttrSpriteName[pInfo.m_nAttrGruop].Add(pInfo.m_strAttrSpriteName);
                    }
                }
            }
            this._Load<PlaceFashionInfo>(xFs, m_PlaceFashionList);

            List<EffectStoneInfo> lstEffectStone = new List<EffectStoneInfo>();
            this._Load<EffectStoneInfo>(xFs, lstEffectStone);
            for (int i = 0; i < lstEffectStone.Count; ++i)
            {
                // A repeated effect level would make Add throw.
                this.m_dicEffectStoneInfo.Add(lstEffectStone[i].m_nEffectLevel, lstEffectStone[i].m_nEffectValue);
            }
			
			xFs.Close();
			return true;
		}
        private void SetHandbookSortID(CHandbookInfo info, ushort queue)
        {
            info.SortID = queue;
        }

        public CHandbookInfo GetHandBookInfo(uint id)
        {
            if (this.m_dicHandBookInfo.ContainsKey(id))
            {
                return this.m_dicHandBookInfo[id];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// GetAttrSpriteNameByID
        /// </summary>
        public string GetAttrSpriteNameByID(byte attrID)
        {
            string strSpriteName = string.Empty;
            if (this.m_dicAttrTypeInfo.ContainsKey(attrID))
            {
                AttributeTypeInfo pInfo = this.m_dicAttrTypeInfo[attrID];
                if (null != pInfo)
                {
                    strSpriteName  = pInfo.m_strAttrSpriteName;
                }
            }
            return strSpriteName;
        }

        /// <summary>
        /// GetAddedValueByAttrGroup
        /// </summary>
        public uint GetAddedValueByAttrGroup(byte nLevel)
        {
            // Despite the name, this looks up the effect stone bonus by effect level and returns 0
            // for an unknown level.
            if (this.m_dicEffectStoneInfo.ContainsKey(nLevel))
            {
                return this.m_dicEffectStoneInfo[nLevel];
            }
            return 0;
        }

        public uint GetEffectLevelScore(ushort nLevel)
        {
            // The ushort is cut down to a byte before the lookup, so 257 looks up level 1. The
            // error log shows the original value.
            if (this.m_dicEffectStoneInfo.ContainsKey((byte)nLevel))
            {
                return this.m_dicEffectStoneInfo[(byte)nLevel];
            }
            Debug.LogError("CHandbookInfoMgr GetEffectLevelScore,m_dicEffectStoneInfo not ContainsKey " + nLevel);
            return 0;
        }

        /// <summary>
        /// GetGroupAttrSpriteNameByGroupID
        /// </summary>
        public List<string> GetGroupAttrSpriteNameByGroupID(byte groupID)
        {
            // Returns a new list, so callers can change it without affecting the stored group.
            List<string> list = new List<string>();
            if (this.m_dicAttrSpriteName.ContainsKey(groupID))
            {
                list.AddRange(this.m_dicAttrSpriteName[groupID]);
            }
            return list;
        }

        /// <summary>
        /// GetGroupAttrIDByGroupID
        /// </summary>
        public List<byte> GetGroupAttrIDByGroupID(byte groupID)
        {
            List<byte> list = new List<byte>();
            if (this.m_dicAttrGroup.ContainsKey(groupID))
            {
                list.AddRange(this.m_dicAttrGroup[groupID]);
            }
            return list;
        }
    }
}
