using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Handbook;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Mall;

namespace PrideLor.Client.Logic.Cloth
{
    /// <summary>
    /// Cloth attribute search (by the attribute id of each item's handbook entry) and the style
    /// bonus in percent that the role gets from its dance group, sent at role creation.
    /// </summary>
    public static class ClothAttributeData
    {
        public static uint StyleTimes = 100;

        /// <summary>
        /// The buffer holds a uint percentage; an empty or missing buffer keeps 100.
        /// </summary>
        public static void SerializeData(NetReadBuffer buffer)
        {
            StyleTimes = 100;
            if (buffer != null && buffer.Remaining >= 4)
            {
                StyleTimes = buffer.GetUInt();
            }
        }

        public static List<CItemBase> GetItemBagListByAttr(List<CItemBase> items, byte nAttr)
        {
            List<CItemBase> result = new List<CItemBase>();
            if (items != null)
            {
                foreach (CItemBase item in items)
                {
                    if (item != null && item.m_ItemInfo != null && HasAttr(item.m_ItemInfo.m_nType, nAttr))
                    {
                        result.Add(item);
                    }
                }
            }
            return result;
        }

        public static List<MallGood> GetMallGoodListByAttr(List<MallGood> goods, byte nAttr)
        {
            List<MallGood> result = new List<MallGood>();
            if (goods != null)
            {
                foreach (MallGood good in goods)
                {
                    if (good != null && HasAttr(good.m_nType, nAttr))
                    {
                        result.Add(good);
                    }
                }
            }
            return result;
        }

        private static bool HasAttr(uint itemType, byte nAttr)
        {
            CHandbookInfo info = StaticData.HandbookInfoMgr.GetHandBookInfo(itemType);
            return info != null && info.m_clothAttr != null && info.m_clothAttr.m_nAttrID == nAttr;
        }
    }
}
