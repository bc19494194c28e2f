/*
 * Decides which item-bag storage columns, and which items from them, belong to each bag filter
 * tab. GetFilterColumns names the columns a filter reads, and CheckFilter tests each item against
 * the same filter, so a tab shows the items from those columns that pass the test. The two
 * switches must stay in step, because a filter that maps to a column but whose check never passes
 * shows an empty tab. Neither method keeps state, and each call builds its result afresh.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Item;

public class CItemBagFilter
{
    /// <summary>
    /// Returns a new list on each call. HAIR, JACKET, PANT, SHOES, TATTOO, HANDWING and OTHER all
    /// fall through to the default branch and read only the cloth-capsule column. Only ALL returns
    /// more than one column, in the order cloth capsule, expandable, badge.
    /// </summary>
    public List<Item_Column> GetFilterColumns(ItemBagFilter filterType)
    {
        List<Item_Column> result = new List<Item_Column>();
        switch (filterType)
        {
            case ItemBagFilter.ALL:
                result.Add(Item_Column.ItemBagColumn_ClothCapsule);
                result.Add(Item_Column.ItemBagColumn_Expandable);
                result.Add(Item_Column.ItemBagColumn_Badge);
                break;
            case ItemBagFilter.PROPS:
                result.Add(Item_Column.ItemBagColumn_Expandable);
                break;
            case ItemBagFilter.BADGE:
                result.Add(Item_Column.ItemBagColumn_Badge);
                break;
            case ItemBagFilter.WEDDINGRING:
                result.Add(Item_Column.ItemBagColumn_Badge);			//与徽章占用同一列
                break;
            case ItemBagFilter.VEHICLE:
                result.Add(Item_Column.ItemBagColumn_ClothCapsule);		//与着装胶囊占用同一列
                break;
            default:
                result.Add(Item_Column.ItemBagColumn_ClothCapsule);
                break;
        }
        return result;
    }

    /// <summary>
    /// Requires itemBase and its ItemInfo to be non-null, because every case dereferences them.
    /// Returns true only when the item matches the chosen filter. A filter with no case here
    /// returns false.
    /// </summary>
    public bool CheckFilter(ItemBagFilter filterType, CItemBase itemBase)
    {
        bool result = false;
        switch (filterType)
        {
            // ALL admits items from all three of its columns, except pet eggs and pet items.
            case ItemBagFilter.ALL:
                if (!itemBase.ItemInfo.IsPetEggExpandable() && !itemBase.ItemInfo.IsPetItemExpandable())
                    result = true;
                break;
            case ItemBagFilter.HAIR:
                if (itemBase.ItemInfo.IsItemCloth_Type_Hair())
                    result = true;
                break;
            // JACKET also counts whole suits, so a suit is listed under JACKET and not under PANT.
            case ItemBagFilter.JACKET:
                if (itemBase.ItemInfo.IsItemCloth_Type_Body() || itemBase.ItemInfo.IsItemCloth_Type_Suit())
                    result = true;
                break;
            case ItemBagFilter.PANT:
                if (itemBase.ItemInfo.IsItemCloth_Type_Leg())
                    result = true;
                break;
            case ItemBagFilter.SHOES:
                if (itemBase.ItemInfo.IsItemCloth_Type_Feet())
                    result = true;
                break;
            case ItemBagFilter.TATTOO:
                if (itemBase.ItemInfo.IsItemCloth_Type_Tattoo())
                    result = true;
                break;
            // PROPS keeps the pet exclusion and also demands an expandable item. For example, a
            // pet egg passes IsExpandable but fails the IsPetEggExpandable test, so the result is
            // false.
            case ItemBagFilter.PROPS:
                if (itemBase.ItemInfo.IsExpandable() && !itemBase.ItemInfo.IsPetEggExpandable() && !itemBase.ItemInfo.IsPetItemExpandable())
                    result = true;
                break;
            case ItemBagFilter.BADGE:
                if (itemBase.ItemInfo.IsBadge())
                    result = true;
                break;
            case ItemBagFilter.HANDWING:
                if (itemBase.ItemInfo.IsItemCloth_Type_Wing() || itemBase.ItemInfo.IsItemCloth_Type_LeftHand() || itemBase.ItemInfo.IsItemCloth_Type_RightHand())
                    result = true;
                break;
            // OTHER gathers the remaining worn parts into one tab, including cap-type capsules.
            case ItemBagFilter.OTHER:
                if (itemBase.ItemInfo.IsItemCloth_Type_Shoulders() || itemBase.ItemInfo.IsItemCloth_Type_Wrist() || itemBase.ItemInfo.IsItemCloth_Type_Face() || itemBase.ItemInfo.IsItemCapsule_Type_Cap() || itemBase.ItemInfo.IsItemCloth_Type_Facial_Content() || itemBase.ItemInfo.IsItemCloth_Type_Gloves() || itemBase.ItemInfo.IsItemCloth_Type_Hip() || itemBase.ItemInfo.IsItemCloth_Type_Skin() || itemBase.ItemInfo.IsItemCloth_Type_Socks())
                    result = true;
                break;
            case ItemBagFilter.WEDDINGRING:
                if (itemBase.ItemInfo.IsWeddingRing())
                    result = true;
                break;
            case ItemBagFilter.VEHICLE:
                if (itemBase.ItemInfo.IsVehicle())
                    result = true;
                break;
            default:
                break;
        }
        return result;
    }
}
