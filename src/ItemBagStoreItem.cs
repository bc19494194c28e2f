using UnityEngine;
using PrideLor.Client.Network.Item;

/// <summary>
/// One cell of the storage view. ItemBase null is a slot that can be bought; an item without
/// ItemInfo is an empty owned slot. A click goes to ItemBagControl.OnClickStoreItem; the cell's
/// take-out button queues its item for the bag while arranging (ItemBagControl.MoveItemToBag).
/// </summary>
public class ItemBagStoreItem : MonoBehaviour
{
    [SerializeField]
    private GlobUI_GoodsItem m_Item;
    [SerializeField]
    private GameObject m_GoBuySlot;

    private ItemBagControl m_Control;
    private CItemBase m_ItemBase;

    public CItemBase ItemBase
    {
        get { return m_ItemBase; }
    }

    public void InitItem(ItemBagControl control, CItemBase itemBase)
    {
        m_Control = control;
        m_ItemBase = itemBase;
        RefreshState();
    }

    public void RefreshState()
    {
        bool hasItem = m_ItemBase != null && m_ItemBase.ItemInfo != null;
        if (m_Item != null)
        {
            m_Item.gameObject.SetActive(hasItem);
            if (hasItem)
            {
                m_Item.InitGlobItem(m_ItemBase.ItemInfo.m_nType, m_ItemBase.m_nCount, -1);
            }
        }
        if (m_GoBuySlot != null)
        {
            m_GoBuySlot.SetActive(m_ItemBase == null);
        }
    }

    void OnClick()
    {
        if (m_Control != null)
        {
            m_Control.OnClickStoreItem(this);
        }
    }

    void OnClickToBag()
    {
        if (m_Control != null && m_ItemBase != null && m_ItemBase.ItemInfo != null)
        {
            m_Control.MoveItemToBag(m_ItemBase);
        }
    }
}
