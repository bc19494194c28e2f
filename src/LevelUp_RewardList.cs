/*
 * Builds a pooled set of reward slots for a level-up panel and reports how tall the block is.
 * CreateRewardItems stores the money amount, the second currency amount and the item list, then
 * lays out placeholder slots. ShowItems later fills the same pool from those stored values, and
 * GetHeight works out the block height from the number of visible slots. Slots come from
 * CreateGoodsItem, which reuses hidden instances before cloning the prefab into the grid, so
 * ResetItems only hides slots and rewinds the cursor.
 */
using System.Collections.Generic;
using PrideLor.Client.Network;
using UnityEngine;


public class LevelUp_RewardList : MonoBehaviour
{
	[SerializeField]
	private GlobUI_GoodsItem m_PreItem;
	[SerializeField]
	private UILabel m_txtTitle;
	[SerializeField]
	private UISimpleGrid m_Grid;
    [SerializeField]
    private bool m_isVIPLine = false;

	/// <summary>
	/// Number of slots made visible since the last reset; GetHeight uses it to work out how many
	/// grid rows are filled.
	/// </summary>
	private int m_nItemCount;
	/// <summary>
	/// Cursor into m_ListItems for the next slot to hand out; after a reset it falls behind the
	/// list length, so earlier instances are reused before any new clone.
	/// </summary>
	private int m_nIndex;
    private List<GlobUI_GoodsItem> m_ListItems = new List<GlobUI_GoodsItem>();
	private List<RewardItemElem> m_Rewards;
	private int m_nMoney;
	private int m_nMCoin;
	
	public void SetTitle( string strTitle )
	{
		if (m_txtTitle != null)
		{
			m_txtTitle.text = strTitle;
		}
	}
	
	public void ShowItems()
	{
		// Rewinds the pool so the placeholders laid out by CreateRewardItems are refilled in the
		// same order: money first, then the second currency, then each reward.
		ResetItems();
		
		GlobUI_GoodsItem kItem = null;
		if (m_nMoney != 0)
		{
			kItem = CreateGoodsItem();
			if( kItem != null )
			{
                kItem.IsVipReward = m_isVIPLine;
				kItem.InitMoney( m_nMoney );
				m_nItemCount++;	
			}
		}
		
		if (m_nMCoin != 0)
		{
			kItem = CreateGoodsItem();
			if (kItem != null)
			{
                kItem.IsVipReward = m_isVIPLine;
				kItem.InitMbindcoin( m_nMCoin );
				m_nItemCount++;
			}
		}
		
		if (m_Rewards != null)
		{
			RewardItemElem reward = null;
			for (int nIndex = 0; nIndex < m_Rewards.Count; nIndex++)
			{
				reward = m_Rewards[nIndex];
				// A null entry takes no slot and adds nothing to m_nItemCount.
				if (reward != null)
				{
					kItem = CreateGoodsItem();
					if (kItem != null)
					{
                        kItem.IsVipReward = m_isVIPLine;
						kItem.InitGlobItem(reward.m_nItemID,reward.m_nCount,reward.m_nMatune);
						m_nItemCount++;
					}
				}
			}
		}
	}
	
	public void CreateRewardItems( List<RewardItemElem> listItems,int nMoney,int nMCoin, string strTitle )
	{
		// ClearAll drops the reference to the list held from the previous call, which may be the
		// caller's own list.
		ClearAll();
		
		m_Rewards = listItems;
		m_nMoney = nMoney;
		m_nMCoin = nMCoin;
		
		GlobUI_GoodsItem kItem = null;
		if (m_txtTitle != null)
		{
			m_txtTitle.text = strTitle;
		}
		
		// A zero amount adds no slot, so a later ShowItems with the same stored values fills
		// exactly these placeholders when the list holds no nulls.
		if (nMoney != 0)
		{
			kItem = CreateGoodsItem();
			if( kItem != null )
			{
				kItem.ShowDefaultItem();
				m_nItemCount++;	
			}

		}
		
		if ( nMCoin != 0)
		{
			kItem = CreateGoodsItem();
			if (kItem != null)
			{
				kItem.ShowDefaultItem();
				m_nItemCount++;
			}
		}
		
		if ( listItems != null )
		{
			for (int nIndex = 0; nIndex < listItems.Count; nIndex++)
			{
				kItem = CreateGoodsItem();
				if (kItem != null)
				{
					kItem.ShowDefaultItem();
					m_nItemCount++;
				}
			}
		}
		else
		{
			Debug.LogError("LevelUp_RewardList.CreateRewardItems.listItems can not be null");	
		}
	}
	
	public void ClearAll()
	{
		ClearRewardData();
		ResetItems();
	}
	
	/// <summary>
	/// Measures from the grid's offset down to the middle of the last row. Example: grid at y =
	/// -40, MaxPerLine 5, 7 items, CellHeight 100 and item height 80 give ceil(7/5) = 2 rows, so
	/// the result is 40 + 100 + 40 = 180.
	/// </summary>
	public float GetHeight()
	{
		float fHeight = m_PreItem.GetHeight();
		float fGridHeight = Mathf.Abs(m_Grid.transform.localPosition.y);
		
		float nLineCount =1;
		// A MaxPerLine of zero is treated as one row instead of dividing by zero.
		if (m_Grid.MaxPerLine != 0)
		{
			nLineCount =(float)System.Math.Ceiling(m_nItemCount / (double)m_Grid.MaxPerLine);
		}
		
		fGridHeight += m_Grid.CellHeight * (nLineCount - 1) + fHeight / 2;
		return fGridHeight;
	}
	
	void ResetItems()
	{
		GlobUI_GoodsItem kItem = null;
		for (int nIndex = 0;nIndex < m_ListItems.Count; nIndex++)
		{
			kItem = m_ListItems[nIndex];
			if (kItem != null)
			{
				// Slots are hidden, never destroyed, so the pool grows only to the largest count
				// ever shown.
				kItem.gameObject.SetActive(false);
			}
		}
		m_nItemCount = 0;
		m_nIndex = 0;
	}
	
	void ClearRewardData()
	{
		if (m_Rewards != null)
		{
			m_Rewards = null;
		}
		
		m_nMoney = 0;
		m_nMCoin = 0;
	}
	
	private GlobUI_GoodsItem CreateGoodsItem()
	{
		GlobUI_GoodsItem kItem = null;
		// Once the cursor has passed every pooled instance, a new clone of m_PreItem is registered
		// with the grid. With no prefab set, null is returned and callers skip the slot without
		// counting it.
		if (m_nIndex >= m_ListItems.Count)
		{
			if (m_PreItem != null)
			{
				GameObject go = (GameObject)Instantiate(m_PreItem.gameObject);
				kItem = go.GetComponent<GlobUI_GoodsItem>();
				m_ListItems.Add(kItem);
				m_Grid.AddItemToGrid(go);
				GlobalFunc.SetFont(go);
			}
		}
		else
		{
			kItem = m_ListItems[m_nIndex];
		}
		
		if (kItem != null)
		{
			kItem.gameObject.SetActive(true);
			// The cursor moves only when a slot was obtained, so a failed clone leaves it in
			// place.
			m_nIndex ++;
		}
		
		return kItem;
	}
}
