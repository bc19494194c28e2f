/*
 * Builds the non-search handbook listing. GetHandbookInfoList filters the whole HandbookInfoMgr
 * list by effect level, clothing category and sex through CheckConform, then orders the survivors
 * in SortHandbookInfoList. The filter and sort choices are fixed by the constructor, so one
 * instance always produces the same kind of listing. Both filtering and sorting get their category
 * mapping from GetHandbookClothType. That method looks up each entry's item record and logs an
 * error when the record is missing.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Handbook;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;

namespace PrideLor.Client.Logic.Handbook
{
    /// <summary>
    /// 非搜索排序表现数据
    /// </summary>
    public class HandbookSeed : IHandbookSeed
    {
        #region 成员变量
        /// <summary>
        /// All turns the effect-level filter off; any other value must equal the entry's
        /// mEffectLevel after casting.
        /// </summary>
        EffectLevel mEffectLevel;
        /// <summary>
        /// All turns category filtering off and also enables the category sort pass.
        /// </summary>
        HandbookClothTypeFilter mClothType = HandbookClothTypeFilter.All;
        /// <summary>
        /// Picks the last sort pass; a value not handled in SortHandbookInfoList leaves the
        /// category or effect-level pass as the last one.
        /// </summary>
        HandbookSortType mHandbookSortType;

        bool m_IsBoy;
        #endregion



        #region 构造函数
        public HandbookSeed(EffectLevel effectLevel, HandbookClothTypeFilter clothType, HandbookSortType sortType, bool isBoy)
        {
            mEffectLevel = effectLevel;
            mClothType = clothType;
            mHandbookSortType = sortType;
            m_IsBoy = isBoy;
        }
        #endregion

        #region 实现接口
        public List<CHandbookInfo> GetHandbookInfoList()
        {
            List<CHandbookInfo> resultList = new List<CHandbookInfo>();
            // The shared handbook list is only read; matches go into a new list, so sorting never
            // reorders the shared one.
            List<CHandbookInfo> allInfo= HandbookInfoMgr.ListHandbookInfo;

            bool bCheckConform = false;

            for (int i = 0; i < allInfo.Count; i++)
            {
                bCheckConform = CheckConform(allInfo[i]);

                if (bCheckConform)
                {
                    resultList.Add(allInfo[i]);
                }
            }

            // Sorting runs after filtering, so only kept entries are compared.
            SortHandbookInfoList(resultList);

            return resultList;
        } 
        #endregion

        #region 私有方法
        /// <summary>
        /// 排序规则
        /// </summary>
        /// <param name="listHandbookInfo"></param>
        private void SortHandbookInfoList(List<CHandbookInfo> listHandbookInfo)
        {
            //default is like this : big effect goes forward
            listHandbookInfo.Sort((a, b) =>
            {
                // Descending by effect level: an entry at level 3 comes before one at level 1.
                return b.mEffectLevel.CompareTo(a.mEffectLevel);
            });
           
            //when displaying all type goods, sort by clothType
            if (mClothType == HandbookClothTypeFilter.All)
            {
                // Orders by the numeric value of the category enum from GetHandbookClothType; each
                // comparison looks up both item records.
                listHandbookInfo.Sort((a, b) =>
                {
                    return GetHandbookClothType(a).CompareTo(GetHandbookClothType(b));
                });
            }

            // Each pass re-sorts the whole list, so the last Sort call in the chosen branch
            // decides the order of any two entries whose keys differ under it.
            if (mHandbookSortType == HandbookSortType.NewFront)
            {
                // NewFront puts the larger SortID first, so an entry with SortID 20 comes before
                // one with 7.
                listHandbookInfo.Sort((a, b) =>
                {
                    return b.SortID.CompareTo(a.SortID);
                });
            }
            else if (mHandbookSortType == HandbookSortType.OldFront)
            {
                // OldFront puts the smaller SortID first.
                listHandbookInfo.Sort((a, b) =>
                {
                    return a.SortID.CompareTo(b.SortID);
                });
            }
            else if (mHandbookSortType == HandbookSortType.Like)
            {
                listHandbookInfo.Sort((a, b) =>
                {
                    return b.SortID.CompareTo(a.SortID);
                });

                listHandbookInfo.Sort((a, b) =>
                {
                    // Orders by the like count of each entry's item type, largest first; for
                    // example, 120 likes come before 45.
                    return HandbookData.GetLikeAmount(b.mItemType).CompareTo(HandbookData.GetLikeAmount(a.mItemType));
                });
            }
            else if (mHandbookSortType == HandbookSortType.Dislike)
            {
                listHandbookInfo.Sort((a, b) =>
                {
                    return b.SortID.CompareTo(a.SortID);
                });

                listHandbookInfo.Sort((a, b) =>
                {
                    // Orders by dislike count of the item type, largest first.
                    return HandbookData.GetDislikeAmount(b.mItemType).CompareTo(HandbookData.GetDislikeAmount(a.mItemType));
                });
            }
            else if (mHandbookSortType == HandbookSortType.Collect)
            {
                listHandbookInfo.Sort((a, b) =>
                {
                    return b.SortID.CompareTo(a.SortID);
                });

                listHandbookInfo.Sort((a, b) =>
                {
                    // Orders by collect count of the item type, largest first.
                    return HandbookData.GetCollectmount(b.mItemType).CompareTo(HandbookData.GetCollectmount(a.mItemType));
                });
            }
        }

        private HandbookClothTypeFilter GetHandbookClothType(CHandbookInfo handBookInfo)
        {
            CItemInfo item = ItemDataMgr.GetByID(handBookInfo.ID);
            // Begin is returned when no item record exists or no check matches, so such entries
            // pass CheckConform only when mClothType is All or Begin.
            HandbookClothTypeFilter resultType = HandbookClothTypeFilter.Begin;
            if (item != null)
            {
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
                         item.IsItemCloth_Type_Face()|| item.IsItemCapsule_Type_Cap() ||
                         item.IsItemCloth_Type_Facial_Content() || item.IsItemCloth_Type_Gloves() ||
                         item.IsItemCloth_Type_Hip() || item.IsItemCloth_Type_Skin() ||
                         item.IsItemCloth_Type_Socks())
                {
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
            else
            {
                // Logs and still returns Begin instead of throwing, so a missing record affects
                // only placement.
                UnityEngine.Debug.LogError("GetHandbookClothType Error,donot exit iteminfo in itemmgr,itemType is : " + handBookInfo.ID);
            }

            return resultType;
        }

        private bool CheckConform(CHandbookInfo info) 
        {
            // Starts true and is only ever cleared; the branches that AND with true leave it
            // unchanged, so an entry passes only if no check below clears it.
            bool result = true;

            //check effect Level
            if (mEffectLevel == EffectLevel.All)
            {
                result &= true;
            }
            else if (mEffectLevel == (EffectLevel)info.mEffectLevel)
            {
                result &= true;
            }
            else
            {
                result = false;
            }

            //check clothType
            if (mClothType == HandbookClothTypeFilter.All)
            {
                result &= true;
            }
            else
            {
                // The category lookup runs only when a specific category is requested.
                HandbookClothTypeFilter tempType = GetHandbookClothType(info);
                if (tempType == mClothType)
                {
                    result &= true;
                }
                else
                {
                    result = false;
                }
            }

            //check sex
            CItemInfo checkItemInfo = ItemDataMgr.GetByID(info.ID);
            // Same sex rule as the other seeds. When a specific category is requested, a missing
            // record is logged twice: once in GetHandbookClothType and once here.
            if (checkItemInfo != null)
            {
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
                UnityEngine.Debug.LogError("GetHandbookClothType Error,donot exit iteminfo in itemmgr,itemType is : " + info.ID);
            }

            return result;
        } 
        #endregion
    }
}
