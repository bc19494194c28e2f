/*
 * Holds one player's try-on outfit: a map from each cloth slot to an item type id, a badge list
 * and a vehicle id. Construction calls InitData, which fills every slot from the player's equipped
 * items (0 when a slot is empty or the player has no item data) and seeds the badge list with a
 * single 0. The getters return the live collections themselves, so callers that change them change
 * this object's state.
 */
using System.Collections.Generic;
using PrideLor.Client.Data;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Data.GeneEffect;
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Loader;

public class FittingData
{
    /// <summary>
    /// The slot loops start at ItemCloth_Type_Hair and run while the enum value as an int is below
    /// 21, so a slot whose value is 21 or more never gets an entry.
    /// </summary>
    private const int ClothTypeCount = 21;

    private PlayerBase m_OwnerPlayer;

    private uint m_FittingVehicle;
    private Dictionary<ItemCloth_Type, uint> m_FittingCloths = new Dictionary<ItemCloth_Type, uint>();
    private List<uint> m_FittingBadges = new List<uint>(); 

    public uint m_uiHotCommendIndex = 65530; //store item hot commend index

    public FittingData(PlayerBase playerOwner)
    {
        m_OwnerPlayer = playerOwner;
        InitData();

        m_uiHotCommendIndex = 65530; //store item hot commend index
    }

    public void InitData()
    {
        // Clearing first is required because Dictionary.Add throws on a duplicate key, so a second
        // InitData call without it would throw on the first slot.
        Clear();
        if (m_OwnerPlayer.RoleItem != null)
        {
            for (ItemCloth_Type index = ItemCloth_Type.ItemCloth_Type_Hair;
                (int)index < ClothTypeCount; index++)
            {
                // Only the equipped item's type id is kept, not the item object; 0 is the marker
                // for an empty slot.
                CEquipItem item = m_OwnerPlayer.RoleItem.GetCurrentEquip(index);
                if (item != null)
                {
                    m_FittingCloths.Add(index, item.m_ItemInfo.m_nType);
                }
                else
                {
                    m_FittingCloths.Add(index, 0);
                }
            }
        }else
        {
            for (ItemCloth_Type index = ItemCloth_Type.ItemCloth_Type_Hair;
                (int)index < ClothTypeCount; index++)
            {
                m_FittingCloths.Add(index,0);
            }
        }

        // The badge list always starts with exactly one entry, 0, after InitData.
        m_FittingBadges.Add(0);
    }
    public void Clear()
    {
        m_FittingCloths.Clear();
        m_FittingBadges.Clear();
        m_FittingVehicle = 0;
    }

    public PlayerBase GetPlayer()
    {
        return m_OwnerPlayer;
    }
    public Dictionary<ItemCloth_Type,uint> GetFittingCloths()
    {
        return m_FittingCloths;
    }
    public List<uint> GetFittingBadges()
    {
        return m_FittingBadges;
    }

    public uint GetFittingVehicle()
    {
        return m_FittingVehicle;
    }
    public void SetFittingVehicle(uint vehicleID)
    {
        m_FittingVehicle = vehicleID;
    }
}
