/*
 * Counts handbook entries per clothing category for one sex. The constructor walks the whole
 * HandbookInfoMgr handbook list once. It drops entries whose item record is missing or whose
 * required sex does not match, and files each remaining entry under the category chosen by
 * GetHandbookClothType. GetHandbookCountByType only reads the resulting dictionary, so the counts
 * reflect the handbook list as it was when the object was built.
 */
using System.Collections.Generic;
using PrideLor.Client.Data.Handbook;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Handbook
{
    /// <summary>
    /// 数据源
    /// </summary>
    public class AllTypeHandbookData
    {
        #region 成员变量
        /// <summary>
        /// Sex the counts are built for: true keeps male-only items and items needing neither sex,
        /// false keeps female-only items and items needing neither sex.
        /// </summary>
        bool m_IsBoy;
        /// <summary>
        /// Entries grouped by category; a key exists only after an entry has been filed under it.
        /// No entry is ever filed under All, because GetHandbookClothType never returns it.
        /// </summary>
        Dictionary<HandbookClothTypeFilter, List<CHandbookInfo>> m_DicHandbookInfo = new Dictionary<HandbookClothTypeFilter, List<CHandbookInfo>>();
        #endregion

        #region 构造函数
        public AllTypeHandbookData(bool isBoy)
        {
            m_IsBoy = isBoy;
            // The dictionary is filled only here, so counts are fixed once construction finishes.
            GenerateHandbookInfoDic();
        }
        #endregion

        #region plublic方法

        /// <summary>
        /// 根据《服装分类》获取相应类型服装的数量
        /// </summary>
        /// <param name="clothType"></param>
        /// <returns></returns>
        public int GetHandbookCountByType(HandbookClothTypeFilter clothType)
        {
            // A category with no matching entries has no key and reports 0, and so does All.
            if (m_DicHandbookInfo.ContainsKey(clothType))
            {
                return m_DicHandbookInfo[clothType].Count;
            }
            return 0;
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 将图鉴中的服装数据, 按服装类型存储进不同列表
        /// </summary>
        private void GenerateHandbookInfoDic()
        {
            List<CHandbookInfo> allInfo = HandbookInfoMgr.ListHandbookInfo;

            bool bCheckConform = false;

            for (int i = 0; i < allInfo.Count; i++)
            {
                bCheckConform = CheckConform(allInfo[i]);

                if (bCheckConform)
                {
                    HandbookClothTypeFilter clothType = GetHandbookClothType(allInfo[i]);
                    // A category's list is created the first time an entry lands in it.
                    if (!m_DicHandbookInfo.ContainsKey(clothType))
                    {
                        m_DicHandbookInfo.Add(clothType, new List<CHandbookInfo>());
                    }
                    m_DicHandbookInfo[clothType].Add(allInfo[i]);
                }
            }
        }



        /// <summary>
        /// 检测当前型服装数据是否符合一些预设条件(性别)
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private bool CheckConform(CHandbookInfo info)
        {
            bool result = true;

            //check sex
            CItemInfo checkItemInfo = ItemDataMgr.GetByID(info.ID);
            // An item ID with no item record is excluded rather than counted under Begin.
            if (checkItemInfo != null)
            {
                // A Male requirement excludes the entry for girls and a Female requirement
                // excludes it for boys; any other requirement passes both.
                if (checkItemInfo.m_SexNeed == Sex_Type.Male)
                {
                    if (!m_IsBoy)
                    {
                        result = false;
                    }
                }
                else if (checkItemInfo.m_SexNeed == Sex_Type.Female)
                {
                    if (m_IsBoy)
                    {
                        result = false;
                    }
                }
            }
            else
            {
                result = false;
            }
            return result;
        }


        /// <summary>
        /// 图鉴服装信息转换成服装类型
        /// </summary>
        /// <param name="handBookInfo"></param>
        /// <returns></returns>
        private HandbookClothTypeFilter GetHandbookClothType(CHandbookInfo handBookInfo)
        {
            CItemInfo item = ItemDataMgr.GetByID(handBookInfo.ID);
            // Begin is the fallback: an entry with no item record, or one matching none of the
            // checks below, is counted under Begin.
            HandbookClothTypeFilter resultType = HandbookClothTypeFilter.Begin;
            if (item != null)
            {
                // Checks run in this order and the first match wins, so the order of the chain
                // decides the category of an item that satisfies several predicates.
                if (item.IsItemCloth_Type_Hair())
                {
                    resultType = HandbookClothTypeFilter.Hair;
                }
                else if (item.IsItemCloth_Type_Body())
                {
                    resultType = HandbookClothTypeFilter.Coat;
                }
                else if (item.IsItemCloth_Type_Leg())
                {
                    resultType = HandbookClothTypeFilter.Pant;
                }
                else if (item.IsItemCloth_Type_Feet())
                {
                    resultType = HandbookClothTypeFilter.Shoes;
                }
                else if (item.IsItemCloth_Type_LeftHand() || item.IsItemCloth_Type_RightHand())
                {
                    // Left-hand and right-hand items share the single Hand category.
                    resultType = HandbookClothTypeFilter.Hand;
                }
                else if (item.IsItemCloth_Type_Wing())
                {
                    resultType = HandbookClothTypeFilter.Wing;
                }
                else if (item.IsBadge())
                {
                    resultType = HandbookClothTypeFilter.Badge;
                }
                else if (item.IsItemCloth_Type_Shoulders() || item.IsItemCloth_Type_Wrist() ||
                         item.IsItemCloth_Type_Face() || item.IsItemCapsule_Type_Cap() ||
                         item.IsItemCloth_Type_Facial_Content() || item.IsItemCloth_Type_Gloves() ||
                         item.IsItemCloth_Type_Hip() || item.IsItemCloth_Type_Skin() ||
                         item.IsItemCloth_Type_Socks())
                {
                    // Shoulder, wrist, face, cap, facial, glove, hip, skin and sock items all land
                    // in one Other category.
                    resultType = HandbookClothTypeFilter.Other;
                }
                else if (item.IsWeddingRing())
                {
                    resultType = HandbookClothTypeFilter.WeddingRing;
                }
                else if (item.IsItemCloth_Type_Tattoo())
                {
                    resultType = HandbookClothTypeFilter.Tattoo;
                }
            }

            return resultType;
        }
        #endregion
    }
}
