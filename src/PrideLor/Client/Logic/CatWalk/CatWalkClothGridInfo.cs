/*
 * Holds one cat-walk outfit as a map from clothing slot to equipped item, plus its score; HasCloth
 * is true only when the map exists and the given slot holds an item whose type equals itemType.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Item;

namespace PrideLor.Client.Logic.CatWalk
{
    public class CatWalkClothGridInfo
    {
        public Dictionary<ItemCloth_Type, CEquipItem> m_dicCloth;
        public int nScore;

        public bool HasCloth(ItemCloth_Type clothType, uint itemType)
        {
            bool bHasCloth = false;

            if (m_dicCloth != null)
            {
                CEquipItem tmpEquipItem = m_dicCloth[clothType];

                if (tmpEquipItem != null && tmpEquipItem.ItemInfo.m_nType == itemType)
                {
                    bHasCloth = true;
                }
            }

            return bHasCloth;
        }
    }
}
