/*
 * Produces handbook listings for two kinds of search: by item name, or by a clothing category
 * together with an attribute ID. GetHandbookInfoList picks the search from the fields the
 * constructor filled: a non-empty name wins, and otherwise a non-zero attribute ID selects the
 * attribute search. Both searches scan the whole HandbookInfoMgr list and apply the same sex rule
 * through CheckSex. Each returns a new list sorted by larger SortID first, and the attribute
 * search ranks by attribute value before applying that order.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Handbook;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;


namespace PrideLor.Client.Logic.Handbook
{
    public class SearchHandbookSeed : IHandbookSeed
    {
        #region 成员变量
        /// <summary>
        /// A null or empty name turns the name search off.
        /// </summary>
        string mGoodsName = string.Empty;

        bool m_IsBoy;
        /// <summary>
        /// Category the attribute search requires; the name constructor sets Begin, which the name
        /// search never reads.
        /// </summary>
        HandbookClothTypeFilter m_Filter;
        /// <summary>
        /// Attribute ID to match; 0 means no attribute search.
        /// </summary>
        byte m_nAttr;
        #endregion

        #region 构造函数
        public SearchHandbookSeed(string goodsName, bool isBoy)
        {
            mGoodsName = goodsName;

            m_IsBoy = isBoy;
            m_Filter = HandbookClothTypeFilter.Begin;
            m_nAttr = 0;
        }

        public SearchHandbookSeed(HandbookClothTypeFilter filter, byte nAttr, bool isBoy)
        {
            mGoodsName = null;

            m_IsBoy = isBoy;
            m_Filter = filter;
            m_nAttr = nAttr;
        }
        #endregion

        #region 实现接口
        public List<CHandbookInfo> GetHandbookInfoList()
        {
            // Stays null when the name is empty and the attribute ID is 0, so callers receive null
            // rather than an empty list.
            List<CHandbookInfo> result = null;
            if (!string.IsNullOrEmpty(mGoodsName))
            {
                result = GetSearchNameList();
            }
            else if (m_nAttr != 0)
            {
                result = GetSearchAttributeList();
            }

            return result;
        } 
        #endregion

        #region 私有方法
        private List<CHandbookInfo> GetSearchNameList()
        {
            List<CHandbookInfo> resultList = new List<CHandbookInfo>();

            List<CHandbookInfo> allInfo = HandbookInfoMgr.ListHandbookInfo;

            for (int i = 0; i < allInfo.Count; i++)
            {
                // Looks items up by mItemType and keeps an entry when the item name contains the
                // search text as a case-sensitive ordinal substring.
                CItemInfo item = ItemDataMgr.GetByID(allInfo[i].mItemType);
                if (item != null && CheckSex(item) && item.m_strName.Contains(mGoodsName))
                {
                    resultList.Add(allInfo[i]);
                }
            }

            // Larger SortID first.
            resultList.Sort((a, b) =>
            {
                return b.SortID.CompareTo(a.SortID);
            });

            return resultList;
        }


        private List<CHandbookInfo> GetSearchAttributeList()
        {
            List<CHandbookInfo> resultList = new List<CHandbookInfo>();

            List<CHandbookInfo> allInfo = HandbookInfoMgr.ListHandbookInfo;

            for (int i = 0; i < allInfo.Count; i++)
            {
                CHandbookInfo handInfo = allInfo[i];
                if (handInfo != null)
                {
                    CItemInfo item = ItemDataMgr.GetByID(handInfo.mItemType);
                    if (item != null && CheckSex(item))
                    {
                        if (CheckFilter(item))
                        {
                            // Writes the score onto the shared handbook entry itself, so
                            // m_nTopAttrValue holds the latest attribute search's result for every
                            // entry that reaches this line.
                            handInfo.m_nTopAttrValue = GetClothAttrValue(handInfo);
                            // An entry whose attribute is absent or has a different ID scores 0
                            // and is dropped.
                            if (handInfo.m_nTopAttrValue > 0)
                            {
                                resultList.Add(handInfo);
                            }
                        }
                    }
                }
            }
            
            resultList.Sort((a, b) =>
            {
                return b.SortID.CompareTo(a.SortID);
            });
            // Final order puts the higher attribute value first and breaks ties by larger SortID.
            // For example, values 8 and 5 put 8 first; two entries at 5 with SortID 30 and 12 put
            // 30 first.
            resultList.Sort((a, b) =>
            {
                if (a.m_nTopAttrValue == b.m_nTopAttrValue)
                {
                    return b.SortID.CompareTo(a.SortID);
                }
                else
                {
                    return -a.m_nTopAttrValue.CompareTo(b.m_nTopAttrValue);
                }
            });

            return resultList;
        }

        /// <summary>
        /// Returns the entry's attribute value only when its attribute ID equals m_nAttr; a null
        /// attribute or any other ID gives 0.
        /// </summary>
        private uint GetClothAttrValue(CHandbookInfo handbookInfo)
        {
            uint result = 0;
            ClothAttributeInfo clothAttr = handbookInfo.m_clothAttr;
            if (clothAttr != null)
            {
                if (clothAttr.m_nAttrID != m_nAttr)
                {
                    result = 0;
                }
                else
                {
                    result += clothAttr.m_nAttrValue;
                }
            }

            return result;
        }

        /// <summary>
        /// Male-only items pass only for boys and female-only items only for girls; any other
        /// requirement passes both.
        /// </summary>
        private bool CheckSex(CItemInfo itemInfo)
        {
            bool bConform = true;
            if (itemInfo.m_SexNeed == Sex_Type.Male)
            {
                if (!m_IsBoy)
                {
                    bConform = false;
                }
            }
            else if (itemInfo.m_SexNeed == Sex_Type.Female)
            {
                if (m_IsBoy)
                {
                    bConform = false;
                }
            }

            return bConform;
        }

        /// <summary>
        /// Same category mapping as HandbookSeed. A null item, or one with no matching category,
        /// maps to Begin.
        /// </summary>
        private bool CheckFilter(CItemInfo itemInfo)
        {
            // check type 
            HandbookClothTypeFilter itemType = HandbookClothTypeFilter.Begin;
            if (itemInfo != null)
            {
                if (itemInfo.IsItemCloth_Type_Hair())
                {
                    itemType = HandbookClothTypeFilter.Hair;
                }
                else if (itemInfo.IsItemCloth_Type_Body())
                {
                    itemType = HandbookClothTypeFilter.Coat;
                }
                else if (itemInfo.IsItemCloth_Type_Leg())
                {
                    itemType = HandbookClothTypeFilter.Pant;
                }
                else if (itemInfo.IsItemCloth_Type_Feet())
                {
                    itemType = HandbookClothTypeFilter.Shoes;
                }
                else if (itemInfo.IsItemCloth_Type_LeftHand() || itemInfo.IsItemCloth_Type_RightHand())
                {
                    itemType = HandbookClothTypeFilter.Hand;
                }
                else if (itemInfo.IsItemCloth_Type_Wing())
                {
                    itemType = HandbookClothTypeFilter.Wing;
                }
                else if (itemInfo.IsBadge())
                {
                    itemType = HandbookClothTypeFilter.Badge;
                }
                else if (itemInfo.IsItemCloth_Type_Shoulders() || itemInfo.IsItemCloth_Type_Wrist() ||
                         itemInfo.IsItemCloth_Type_Face() || itemInfo.IsItemCapsule_Type_Cap() ||
                         itemInfo.IsItemCloth_Type_Facial_Content() || itemInfo.IsItemCloth_Type_Gloves() ||
                         itemInfo.IsItemCloth_Type_Hip() || itemInfo.IsItemCloth_Type_Skin() ||
                         itemInfo.IsItemCloth_Type_Socks())
                {
                    itemType = HandbookClothTypeFilter.Other;
                }
                else if (itemInfo.IsWeddingRing())
                {
                    itemType = HandbookClothTypeFilter.WeddingRing;
                }
                else if (itemInfo.IsItemCloth_Type_Tattoo())
                {
                    itemType = HandbookClothTypeFilter.Tattoo;
                }
            }

            // Requires an exact match with m_Filter; the mapping never yields All, so a filter of
            // All matches nothing.
            if (itemType == m_Filter)
            {
                return true;
            }
            else
            {
                return false;
            }
        } 
        #endregion
    }

}
