/*
 * Creates a set of transform list items from a pooled prefab cache, gives each one the shared item
 * controller and returns them by index. Items are made only on the first CreateItems call that has
 * a prefab set.
 */
using UnityEngine;

public class UITransfromGridItemMgr : OverlappedGridItemMgrBase
{
	[SerializeField]
	private GameObject m_ItemPrefab;

	[SerializeField]
	private UISimpleGrid m_SimpleGrid;

	private UITransform_Item[] mItemArr;

	private DragpanelItemCache<UITransform_Item> m_ItemCache;

	[SerializeField]
	private Vector3 m_Shifting = Vector3.zero;

	private DragpanelItemCache<UITransform_Item> ItemCache
	{
		get
		{
			if (this.m_ItemCache == null)
			{
				this.m_ItemCache = new DragpanelItemCache<UITransform_Item>(this.m_ItemPrefab, this.m_SimpleGrid, this.m_Shifting);
			}
			return this.m_ItemCache;
		}
	}

	public override void CreateItems(int itemCount, IOvrelappedItemCtrl itemCtrl)
	{
		if (this.m_ItemPrefab != null && this.mItemArr == null)
		{
			this.mItemArr = new UITransform_Item[itemCount];
			for (int i = 0; i < itemCount; i++)
			{
				UITransform_Item uitransform_Item = this.ItemCache.OccupyItem();
				if (uitransform_Item != null)
				{
					// If the cache gives no item, that slot stays null and GetItem returns null
					// for it.
					this.mItemArr[i] = uitransform_Item;
					uitransform_Item.SetTransformCtrl(itemCtrl);
				}
			}
		}
	}

	public override OverlappedItemBase GetItem(int index)
	{
		if (this.mItemArr != null && index < this.mItemArr.Length)
		{
			return this.mItemArr[index];
		}
		return null;
	}
}
