/*
 * Keeps the client's catalogue of mall goods in static maps and answers the list, search and
 * filter queries of the mall screens. Goods arrive either in one block through SerializeData and
 * Load or in numbered packets through LoadPart. Each good gets a running sort index, is linked to
 * its item info and is filed under every goods type GoodsCategory gives for it. IsGoodsLoaded
 * turns true only after a full load, and MallCartData checks it to decide whether ids can be
 * resolved yet. Queries combine the type index with the gender filter, a pay-type filter and the
 * package setting that picks arrival order or new-first grouping. CHotCommend and CMallCommendData
 * decode per-gender recommendation lists and cycle through them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Cloth;

namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// 商城物品数据 物品的分类 排序 搜索等操作
    /// </summary>
    public class MallGoodsData
    {
        /// <summary>
        /// 是否加载商城物品数据完成
        /// </summary>
        static private bool m_bIsGoodsLoaded = false;
        //商城帮助内容
        public static string m_strMallHelpContent = string.Empty;
        public static string m_strMallHelpTitle = string.Empty;
        /// <summary>
        /// 商城物品映射表 ID到物品
        /// </summary>
        private static Dictionary<uint, MallGood> s_dicMallGoods = new Dictionary<uint, MallGood>();

        /// <summary>
        /// 物品-->物品类型列表的映射
        /// </summary>
        private static Dictionary<GoodsType, List<MallGood>> s_dicDataByGoodsType = new Dictionary<GoodsType, List<MallGood>>();

        // 默认序号
        private static int m_SortedIndex = 1;
        // 当前排序类型
        private static SortType m_CurSortType = SortType.SortType_Begin;

        public static SortType CurSortType
        {
            get { return m_CurSortType; }
            set { m_CurSortType = value; }
        }

        /// <summary>
        /// 数据加载成功
        /// </summary>
        public static bool IsGoodsLoaded
        {
            // Becomes true at the end of Load or on the last LoadPart packet, and false only
            // through DestroyData; Clear alone leaves it as it is.
            get { return m_bIsGoodsLoaded; }
        }

        /// <summary>
        /// 加载
        /// </summary>
        public static void Load(XQHashtable goodsMap)
        {
            // Clear empties the maps but leaves the loaded flag and m_SortedIndex untouched; this
            // method numbers goods with its own local counter from 1.
            Clear();
            int index = 1;
            foreach (uint id in goodsMap.Keys)
            {
                // Values must be MallGood objects or the cast throws; numbering follows the
                // table's key enumeration.
                MallGood good = (MallGood)goodsMap[id];

                // If Add drops the good for missing item info, the index is still consumed,
                // leaving a gap that sorting simply ignores.
                good.m_nSortedIndex = index;
                Add(good);
                index++;
            }
            m_bIsGoodsLoaded = true;
        }

        /// <summary>
        /// 添加商品
        /// </summary>
        /// <param name="goods"></param>
        public static void LoadPart(GameMsg_S2C_AllMallGoodsInfo res)
        {
            // Packet 1 wipes the catalogue through DestroyData, which also lowers the loaded flag
            // and restarts m_SortedIndex at 1.
            if (res.m_CurrentIndex == 1)	//第一个包
            {
                DestroyData();
            }

            foreach (uint id in res.aGoodMap.Keys)
            {
                MallGood good = (MallGood)res.aGoodMap[id];

                // m_SortedIndex carries across packets: if packet 1 holds 3 goods they get 1 to 3,
                // and packet 2 continues at 4.
                good.m_nSortedIndex = m_SortedIndex;
                Add(good);
                m_SortedIndex++;
            }
            // Between the first and last packet the flag stays false, so MallCartData keeps
            // queuing ids meanwhile.
            if (res.m_CurrentIndex == res.m_Total)
            {
                m_bIsGoodsLoaded = true;
            }
        }

        /// <summary>
        /// 取得物品信息
        /// </summary>
        public static MallGood GetMallGoods(uint id)
        {
            MallGood good = null;
            // Returns null when the id is not in the catalogue; the key is the good's m_nType, as
            // Add stores it.
            s_dicMallGoods.TryGetValue(id, out good);
            return good;
        }

        /// <summary>
        /// 取得指定类型的物品列表
        /// </summary>
        /// <param name="type"> 物品类型 </param>
        /// <returns></returns>
        private static List<MallGood> GetGoodsListByType(GoodsType type)
        {
            List<MallGood> list = null;
            // Returns the stored list itself, or null when no good was filed under the type.
            s_dicDataByGoodsType.TryGetValue(type, out list);

            return list;
        }

        /// <summary>
        /// 获取物品列表
        /// </summary>
        /// <param name="type"> 物品类型 </param>
        /// <param name="goodsCoinFit"> 支付方式符合 </param>
        /// <returns></returns>
        private static List<MallGood> GetGoodsList(GoodsType type, GoodsCoinCategory coinType)
        {
            // 根据类型获取相应的物品信息
            List<MallGood> listGood = GetGoodsListByType(type);
            if (listGood == null)
            {
                // A type with no goods yields a fresh empty list rather than null, so callers can
                // always AddRange the result.
                return new List<MallGood>();
            }

            // 根据性别过滤条件获取物品对应的列表
            if (MallGenderFilter.GenderFilter != Sex_Type.None)
            {
                // With a gender filter set, a new list is built that keeps a good only when it
                // passes both the gender filter and the pay-type check.
                List<MallGood> list = new List<MallGood>();
                for (int i = listGood.Count, j = 0; j < i; j++)
                {
                    MallGood good = listGood[j];
                    if (good != null)
                    {
                        if (MallGenderFilter.IsCurrentSexGood(good.m_ItemInfo.m_SexNeed) && CheckGoodsCoinType(coinType, (Pay_Type)good.m_nPayType))
                        {
                            list.Add(good);
                        }
                    }
                    else
                    {
                        // A null entry is logged and skipped; the loop goes on with the rest.
                        Debug.LogError("MallGoodsData GetGoodsList failed.MallGood can not be null.");
                    }
                }

                return list;
            }
            // 不需要根据性别过滤则直接返回对应的物品列表【新品，时装】
            else
            {
                // Without a gender filter the shared list from the type index is handed back
                // directly, so callers must not change it, and a later Clear empties it.
                return listGood;
            }
        }

        /// <summary>
        /// 检测类型 是否符合当前是铜钱还是金币
        /// </summary>
        private static bool CheckGoodsCoinType(GoodsCoinCategory coinType, Pay_Type payType)
        {
            // ALL accepts any pay type; GlodCoin accepts GlodCoin and MBbindAndGlodCoinPencent; MB
            // accepts MB and MBbind; any other category is logged and rejected.
            if (coinType == GoodsCoinCategory.ALL)
            {
                return true;
            }
            else if (coinType == GoodsCoinCategory.GlodCoin)
            {
                return payType == Pay_Type.GlodCoin || payType == Pay_Type.MBbindAndGlodCoinPencent;
            }
            else if (coinType == GoodsCoinCategory.MB)
            {
                return payType == Pay_Type.MB || payType == Pay_Type.MBbind;
            }

            Debug.LogError("MallGoodsData Invalide GoodsCoinType=" + coinType);

            return false;
        }

        /// <summary>
        /// 根据当前物品类型得到物品集合 会判断是否需要按照时间排序
        /// </summary>
        /// <param name="type"> 物品类型 </param>
        /// <param name="goodsCoinFit"> 支付方式符合 </param>
        /// <returns></returns>
        public static List<MallGood> GetGoodsListByTypeArray(GoodsType[] types, GoodsCoinCategory coinType)
        {
            List<MallGood> list = new List<MallGood>();

            // Package_Type.All keeps one list in arrival order; every other package setting puts
            // new clothes and non-clothes ahead of older clothes.
            if (CommonValue.s_PackageType == Package_Type.All) // 按照packageID先后进行排序
            {
                for (int i = 0; i < types.Length; i++)
                {
                    // A good filed under more than one of the requested types is added once per
                    // type, so it can appear more than once.
                    list.AddRange(GetGoodsList(types[i], coinType));
                }

                // Compare_SortGoods orders by m_nSortedIndex, which is the order the goods arrived
                // in.
                list.Sort(Compare_SortGoods);
            }
            else // 需要按上架时间排序
            {
                List<MallGood> listNew = new List<MallGood>();
                List<MallGood> listOld = new List<MallGood>();

                for (int i = 0; i < types.Length; i++)
                {
                    List<MallGood> goods = GetGoodsList(types[i], coinType);
                    for (int j = goods.Count, k = 0; k < j; k++)
                    {
                        MallGood good = goods[k];
                        if (good != null)
                        {
                            // Only clothes are split by their new flag; every non-cloth good goes
                            // into the first group.
                            if (good.m_ItemInfo.IsCloth())
                            {
                                if (good.m_ItemInfo.m_bIsNew)
                                {
                                    listNew.Add(good);
                                }
                                else
                                {
                                    listOld.Add(good);
                                }
                            }
                            else
                            {
                                listNew.Add(good);
                            }
                        }
                        else
                        {
                            Debug.LogError("MallGoodsData GetGoodsListByTypeArray failed.MallGood can not be null.");
                        }
                    }
                }

                listNew.Sort(Compare_SortGoods);
                listOld.Sort(Compare_SortGoods);

                // Each group is sorted by arrival index and the new group comes first: a new cloth
                // with index 5, an old cloth with 2 and a non-cloth with 7 come out as 5, 7, 2.
                list.AddRange(listNew);
                list.AddRange(listOld);
            }

            return list;
        }

        /// <summary>
        /// 根据物品名称找到符合名称的物品
        /// </summary>
        public static List<MallGood> GetGoodsListByGoodsName(string strName)
        {
            // Searches the whole catalogue by item name, applying the gender filter but no type or
            // pay-type filter.
            List<MallGood> list = new List<MallGood>();

            if (CommonValue.s_PackageType == Package_Type.All) // 按照packageID先后进行排序
            {
                foreach (KeyValuePair<uint, MallGood> kvp in s_dicMallGoods)
                {
                    if (MallGenderFilter.IsCurrentSexGood(kvp.Value.m_ItemInfo.m_SexNeed))
                    {
                        // string.Contains is ordinal and case-sensitive, and an empty search
                        // string matches every name.
                        if (kvp.Value.m_ItemInfo.m_strName.Contains(strName))
                        {
                            list.Add(kvp.Value);
                        }
                    }
                }
            }
            else // 需要按上架时间排序
            {
                List<MallGood> listNew = new List<MallGood>();
                List<MallGood> listOld = new List<MallGood>();

                foreach (MallGood good in s_dicMallGoods.Values)
                {
                    if (MallGenderFilter.IsCurrentSexGood(good.m_ItemInfo.m_SexNeed))
                    {
                        if (good.m_ItemInfo.m_strName.Contains(strName))
                        {
                            if (good.m_ItemInfo.IsCloth())
                            {
                                if (good.m_ItemInfo.m_bIsNew)
                                {
                                    listNew.Add(good);
                                }
                                else
                                {
                                    listOld.Add(good);
                                }
                            }
                            else
                            {
                                listNew.Add(good);
                            }
                        }
                    }
                }

                // Unlike GetGoodsListByTypeArray, neither group is sorted here, so each keeps the
                // id map's enumeration order.
                list.AddRange(listNew);
                list.AddRange(listOld);
            }

            return list;
        }

        /// <summary>
        /// 根据物品属性 获取物品列表
        /// </summary>
        /// <param name="type"> 物品类型 </param>
        /// <param name="nAttr"> 物品属性ID </param>
        /// <returns></returns>
        public static List<MallGood> GetGoodsListByAttribute(GoodsType type, byte nAttr)
        {
            List<MallGood> listCondition = new List<MallGood>();
            List<MallGood> list = GetGoodsListByType(type);
            if (list == null)
            {
                // A missing type becomes an empty list so the filtering below always has a list to
                // read.
                list = new List<MallGood>();
            }

            // 根据性别过滤条件获取物品对应的列表
            if (MallGenderFilter.GenderFilter != Sex_Type.None)
            {
                // This path checks gender only; no pay-type filter is applied in this method.
                for (int i = 0; i < list.Count; i++)
                {
                    MallGood good = list[i];
                    if (good != null)
                    {
                        if (MallGenderFilter.IsCurrentSexGood(good.m_ItemInfo.m_SexNeed))
                        {
                            listCondition.Add(good);
                        }
                    }
                }
            }
            else
            {
                listCondition.AddRange(list);
            }

            // 是否按上架时间筛选
            if (CommonValue.s_PackageType == Package_Type.New) // 需要按上架时间排序
            {
                // Under the New package setting, CompareGoodsByNew moves goods flagged new ahead
                // of the rest; List.Sort is not stable, so order within each group is not
                // guaranteed.
                listCondition.Sort(CompareGoodsByNew);
            }

            // 根据布料属性筛选物品
            List<MallGood> listResult = ClothAttributeData.GetMallGoodListByAttr(listCondition, nAttr);
            // The final attribute filter is done by ClothAttributeData on the gender-filtered
            // list.
            return listResult;
        }

        // 不同物品排序方式
        private static int CompareGoodsByNew(MallGood x, MallGood y)
        {
            // Returns -1 when only x is new, 1 when only y is new and 0 when both or neither are,
            // so new goods sort first.
            if (x.m_ItemInfo.m_bIsNew == true)
            {
                if (y.m_ItemInfo.m_bIsNew == true)
                    return 0;
                else
                    return -1;
            }
            else
            {
                if (y.m_ItemInfo.m_bIsNew == true)
                    return 1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// 加载物品信息
        /// </summary>
        private static bool LoadItemInfo(MallGood goods)
        {
            // Looks up item info by the good's m_nType; on failure it logs and returns false so
            // Add drops the good.
            CItemInfo info = ItemDataMgr.GetByID(goods.m_nType);
            if (info != null)
            {
                goods.m_ItemInfo = info;
                return true;
            }
            else
            {
                Debug.LogError("Cannot load item info by id." + goods.m_nType);
            }
            return false;
        }

        /// <summary>
        /// 添加物品
        /// </summary>
        private static void Add(MallGood goods)
        {
            // Goods without item info never enter either map, so the queries can read m_ItemInfo
            // without a null check.
            if (!LoadItemInfo(goods))
            {
                return;
            }

            // For a repeated m_nType the first good stays in the id map, while the type lists
            // below still receive each copy.
            if (!s_dicMallGoods.ContainsKey(goods.m_nType))
            {
                s_dicMallGoods.Add(goods.m_nType, goods);
            }

            // One good can be filed under several goods types, with each list holding the same
            // object.
            List<GoodsType> listType = GoodsCategory.GetGoodsTypeList(goods);

            for (int i = listType.Count, j = 0; j < i; j++)
            {
                GoodsType type = listType[j];

                List<MallGood> list = GetGoodsListByType(type);
                if (list == null)
                {
                    list = new List<MallGood>();
                    // Type lists are created on first use, so a type appears in the index only
                    // once a good has been filed under it.
                    s_dicDataByGoodsType[type] = list;
                }
                list.Add(goods);
            }
        }


        /// <summary>
        /// 清除数据
        /// </summary>
        private static void Clear()
        {
            s_dicMallGoods.Clear();
            // Each list is emptied before the map is dropped, so lists handed out earlier as
            // shared references also become empty.
            foreach (KeyValuePair<GoodsType, List<MallGood>> kvp in s_dicDataByGoodsType)
            {
                kvp.Value.Clear();
            }

            s_dicDataByGoodsType.Clear();
        }

        /// <summary>
        /// 序列化物品列表
        /// </summary>
        /// <param name="DataIn"> 接收到的数据字节流 </param>
        public static void SerializeData(NetReadBuffer DataIn)
        {
            // Reads a ushort count and then that many encoded goods; a null buffer still calls
            // Load with an empty table, which clears the catalogue and marks it loaded.
            XQHashtable map = new XQHashtable();
            if (DataIn != null)
            {
                ushort count = DataIn.GetUShort();
                if (count > 0)
                {
                    // Counting down from count just runs the loop count times; the loop variable
                    // is not used inside.
                    for (ushort i = count; i > 0; i--)
                    {
                        MallGood gli = new MallGood();
                        if (gli != null)
                        {
                            // 物品信息
                            gli.doDecode(DataIn);
                            // Every record is decoded so the buffer advances, but one with m_nType
                            // 0 is not kept.
                            if (gli.m_nType > 0)
                            {
                                map.Add(gli.m_nType, gli);
                            }
                        }
                    }
                }
            }

            MallGoodsData.Load(map);
        }

        /// <summary>
        /// 销毁数据
        /// </summary>
        public static void DestroyData()
        {
            // Lowers the flag before clearing so MallCartData queues ids again, and restarts the
            // counter so the next LoadPart numbering begins at 1.
            m_bIsGoodsLoaded = false;
            Clear();
            m_SortedIndex = 1;
        }

        #region 物品属性排序

        private static int Compare_SortGoods(MallGood x, MallGood y)
        {
            return x.m_nSortedIndex.CompareTo(y.m_nSortedIndex);
        }

        #endregion
    }

    /// <summary>
    /// 商城限时热卖 和 当日热门 数据
    /// </summary>
    public class CHotCommend
    {
        private string m_strName = string.Empty;
        private List<uint> m_listGoods = new List<uint>();

        #region property

        public string CommendName { get { return m_strName; } set { m_strName = value; } }

        public List<uint> ListGoods { get { return m_listGoods; } }

        #endregion

        public void ClearData()
        {
            m_strName = string.Empty;
            m_listGoods.Clear();
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn == null)
            {
                return false;
            }

            // Record layout: a prefixed string name, a ushort count, then that many uint goods
            // ids; the method returns false only for a null buffer.
            m_strName = DataIn.GetPerfixString();
            UInt16 count = DataIn.GetUShort();
            for (UInt16 i = count; i > 0; i--)
            {
                UInt32 uiMallGoodID = DataIn.GetUInt();
                // Ids are appended, so decoding into a used object without ClearData adds to the
                // old list.
                ListGoods.Add(uiMallGoodID);
            }
            return true;
        }
    }

    /// <summary>
    /// 商城推荐数据[限时热卖 && 当日热门]
    /// </summary>
    public class CMallCommendData
    {
        /// <summary>
        /// 商城推荐数据
        /// </summary>
        private static Dictionary<Sex_Type, Dictionary<UInt32, CHotCommend>> s_dicHotCommendGoods = new Dictionary<Sex_Type, Dictionary<uint, CHotCommend>>();

        /// <summary>
        /// 检测数据
        /// </summary>
        public bool HasData(Sex_Type sexType)
        {
            // An instance method over static data: true only when the gender has a block with at
            // least one recommendation.
            if (!s_dicHotCommendGoods.ContainsKey(sexType))
            {
                return false;
            }
            Dictionary<UInt32, CHotCommend> map = s_dicHotCommendGoods[sexType];
            if (map.Count == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 序列化数据
        /// </summary>
        /// <param name="DataIn"> 接收到的数据字节流 </param>
        public static void SerializeData(NetReadBuffer DataIn)
        {
            // Clearing first means the Add calls below for each gender key never meet an existing
            // key on a repeated call.
            ClearData();

            // 男性数据
            Dictionary<UInt32, CHotCommend> mapMale = new Dictionary<uint, CHotCommend>();
            // The male block must come first in the stream and the female block after it; each is
            // a ushort count then that many CHotCommend records, keyed 0 to count minus 1.
            UInt16 count = DataIn.GetUShort();
            for (UInt16 i = 0; i < count; i++)
            {
                CHotCommend gl = new CHotCommend();
                gl.doDecode(DataIn);

                mapMale.Add(i, gl);
            }
            s_dicHotCommendGoods.Add(Sex_Type.Sex_Male, mapMale);

            // 女性数据
            Dictionary<UInt32, CHotCommend> mapFemale = new Dictionary<uint, CHotCommend>();
            count = DataIn.GetUShort();
            for (UInt16 i = 0; i < count; i++)
            {
                CHotCommend gl = new CHotCommend();
                gl.doDecode(DataIn);

                mapFemale.Add(i, gl);
            }
            s_dicHotCommendGoods.Add(Sex_Type.Sex_Female, mapFemale);
        }

        /// <summary>
        /// 取得推荐数据
        /// </summary>
        public static CHotCommend GetNextHotCommend(Sex_Type sexType, ref UInt32 usIndex)
        {
            if (!s_dicHotCommendGoods.ContainsKey(sexType))
            {
                return null;
            }
            Dictionary<UInt32, CHotCommend> map = s_dicHotCommendGoods[sexType];
            if (map.Count == 0)
            {
                return null;
            }
            // The index is advanced before the lookup and wraps to 0 when it reaches the count:
            // with 3 entries, passing 2 returns entry 0 and leaves usIndex at 0.
            usIndex++;
            if (usIndex < 0 || usIndex >= map.Count)
            {
                usIndex = 0;
            }
            return map[usIndex];
        }

        /// <summary>
        /// 销毁数据
        /// </summary>
        public static void DestroyData()
        {
            ClearData();
        }

        /// <summary>
        /// 清除数据
        /// </summary>
        private static void ClearData()
        {
            // Each CHotCommend is emptied before the dictionary is dropped, so one returned
            // earlier by GetNextHotCommend also loses its name and ids.
            foreach (KeyValuePair<Sex_Type, Dictionary<UInt32, CHotCommend>> kvp in s_dicHotCommendGoods)
            {
                foreach (KeyValuePair<UInt32, CHotCommend> kvp1 in kvp.Value)
                {
                    kvp1.Value.ClearData();
                }
            }
            s_dicHotCommendGoods.Clear();
        }
    }
}
