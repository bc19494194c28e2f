/*
 * Fills a draggable grid with one goods item per item ID, reusing cached item views between calls.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network;

public class HandbookUI_RecommendedList : MonoBehaviour
{
    [SerializeField]
    private GameObject mItemPrefab;
    [SerializeField]
    private UISimpleGrid mGrid;
    [SerializeField]
    private UIDraggablePanel mDragPanel;

    DragpanelItemCache<GlobUI_GoodsItem> mItemCache;

    /// <summary>
    /// The cache is created on first use, so mItemPrefab and mGrid must already be assigned by
    /// then.
    /// </summary>
    DragpanelItemCache<GlobUI_GoodsItem> ItemCache
    {
        get
        {
            if (mItemCache == null)
            {
                mItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(mItemPrefab, mGrid);
            }
            return mItemCache;
        }
    }

    public void Init(List<uint> itemList)
    {
        // The cache is reset first. A null list therefore leaves the grid empty, and the panel
        // position is still reset.
        ItemCache.ResetCache();
        if (itemList != null)
        {
            for (int i = 0; i < itemList.Count; ++i)
            {
                GlobUI_GoodsItem item = ItemCache.OccupyItem();
                // OccupyItem can return null, in which case that ID is skipped.
                if (item != null)
                {
                    item.InitGlobItem(itemList[i]);
                }
            }           
        }
        mDragPanel.ResetPosition();
    }

}
