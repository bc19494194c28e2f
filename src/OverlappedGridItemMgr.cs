/*
 * A serializable helper that builds one fixed set of overlapped grid items from a prefab through a
 * lazily created DragpanelItemCache. It numbers each item by its slot and binds it to the item
 * controller and the overlapped grid. GetItem returns an item by that number.
 */
using System;
using UnityEngine;

[Serializable]
public class OverlappedGridItemMgr
{
    [SerializeField]
    private OverlappedItemBase m_ItemPrefab;//panel层容器物体
    [SerializeField]
    private UISimpleGrid m_SimpleGrid;//panel层的uigrid
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero; //Grid偏移

    private OverlappedItemBase[] mItemArr;

    private DragpanelItemCache<OverlappedItemBase> m_ItemCache;
    private DragpanelItemCache<OverlappedItemBase> ItemCache
    {
        get
        {
            if (m_ItemCache == null)
            {
                // The cache is created on first access from the prefab, grid and offset. Later
                // accesses reuse it.
                m_ItemCache = new DragpanelItemCache<OverlappedItemBase>(m_ItemPrefab.gameObject, m_SimpleGrid, m_Shifting);
            }
            return m_ItemCache;
        }
    }

    public void CreateItems(int itemCount, object itemCtrl, UIOverlappedGrid overlappedGrid)
    {
        // Items are created only once. Later calls are ignored, even with a different count. A
        // slot stays null if the cache yields no item.
        if (m_ItemPrefab != null && mItemArr == null)
        {
            mItemArr = new OverlappedItemBase[itemCount];
            for (int i = 0; i < itemCount; ++i)
            {
                OverlappedItemBase itembox = ItemCache.OccupyItem();
                if (itembox != null)
                {
                   mItemArr[i] = itembox;
                   itembox.CurIndex = i;
                   itembox.SetOverlappedItemCtrl(itemCtrl, m_SimpleGrid);
                   itembox.SetOverlappedContent(overlappedGrid);
                }
            }
        }
    }

    public OverlappedItemBase GetItem(int index)
    {
        // An index at or past the array length returns null, as it does before any items are
        // created.
        if (mItemArr != null && index < mItemArr.Length)
        {
            return mItemArr[index];
        }
        return null;
    }
}
