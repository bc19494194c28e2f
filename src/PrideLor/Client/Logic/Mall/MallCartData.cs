/*
 * Keeps the shop cart as static state shared by every caller, keyed by goods id. Until
 * MallGoodsData reports its goods as loaded, Add, Remove and ContainsKey work on a list of pending
 * ids. Once loading is done they work on a map of resolved MallGood entries. Reading Data after
 * loading moves each pending id into the map through Add, so the pending list is drained only when
 * that getter runs.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Data.Item;
using UnityEngine;
using PrideLor.Client.Network;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;

namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// 购物车数据
    /// </summary>
    public class MallCartData
    {
        //购物车物品
        private static Dictionary<uint, MallGood> cartGoods = new Dictionary<uint, MallGood>();
        //临时购物车物品ID 等待物品数据加载后添加进购物车
        private static List<uint> tempIds = new List<uint>();

        /// <summary>
        /// 购物车物品数量
        /// </summary>
        public static int Count
        {
            // Counts only resolved entries; ids still pending are not included until Data has been
            // read after loading.
            get { return cartGoods.Count; }
        }

        /// <summary>
        /// 购物车数据
        /// </summary>
        public static Dictionary<uint, MallGood> Data
        {
            get
            {
                //如果商品数据加载后 添加临时购物车里的物品
                //不是消息加载后 此时把伪ID转换成物品数据

                if (MallGoodsData.IsGoodsLoaded && tempIds.Count > 0)
                {
                    // Each pending id is passed to Add, which now resolves it through
                    // MallGoodsData; an id with no matching good is not stored and is lost when
                    // the list is cleared below.
                    for (int i = tempIds.Count, j = 0; j < i; j++)
                    {
                        uint id = tempIds[j];
                        if (!cartGoods.ContainsKey(id))
                            Add(id);
                    }
                    tempIds.Clear();
                }
                return cartGoods;
            }
        }

        /// <summary>
        /// 清空
        /// </summary>
        public static void Clear()
        {
            cartGoods.Clear();
            tempIds.Clear();
        }

        /// <summary>
        /// 检查购物车包含指定物品
        /// </summary>
        public static bool ContainsKey(uint id)
        {
            if (!MallGoodsData.IsGoodsLoaded) //物品数据未加载 检查临时购物车 物品ID集合
                return tempIds.Contains(id);
            return cartGoods.ContainsKey(id);
        }

        /// <summary>
        /// 添加物品
        /// </summary>
        public static void Add(uint id)
        {
            //物品没有加载好 存储伪ID到购物车 等加载后转换
            if (!MallGoodsData.IsGoodsLoaded)
            {
                if (!tempIds.Contains(id))
                    tempIds.Add(id);
                return;
            }

            // GetMallGoods returns null for an unknown id, so such an id is ignored; adding a
            // known id again just overwrites the same entry.
            MallGood good = MallGoodsData.GetMallGoods(id);
            if (good != null)
                cartGoods[id] = good;
        }

        /// <summary>
        /// 移除物品
        /// </summary>
        public static void Remove(uint id)
        {
            //物品没有加载好 存储伪ID到购物车 等加载后转换
            if (!MallGoodsData.IsGoodsLoaded)
            {
                if (tempIds.Contains(id))
                    tempIds.Remove(id);
                return;
            }

            if (cartGoods.ContainsKey(id))
                cartGoods.Remove(id);
        }
    }
}
