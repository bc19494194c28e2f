/*
 * Shows a mission's rewards in one horizontal grid built from two pools: goods items for item and
 * value rewards, and medal icons. Each pool hands out nodes by a use counter and instantiates
 * under the grid only when it runs short. FreeEmptyItemNode and FreeEmptyMedalNode hide every node
 * and rewind their counter, while FreeAll destroys both pools. A refill therefore frees first,
 * then calls Create_Item, Create_Value or Create_Medal, then Reposition. Every frame, Update shows
 * each scroll button only when the panel can scroll and the bar is away from that end.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Quest;
using PrideLor.Client.Data.Quest;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Logic.Medal;
using System;

public class Mission_RewardList : NetMonoBehaviour 
{	
	[SerializeField]
	UIScrollBar	m_ScrollBar;
	
	[SerializeField]
	GameObject	m_BtnScrollLeft;
	
	[SerializeField]
	GameObject	m_BtnScrollRight;
	
	[SerializeField]
	GlobUI_GoodsItem		m_preItem;
	
	[SerializeField]
	MedalUI_MedalEquipItem		m_preMedalIcon;
	
	[SerializeField]
	UIGrid						m_selfGrid;
	
	[SerializeField]
	UIDraggablePanel			m_DragPanel;
	
	/// <summary>
	/// Count of pooled nodes handed out since the last free, and also the index of the next node to
	/// reuse.
	/// </summary>
	int							m_nUseItemPos = 0;
	int							m_nUseMedalPos = 0;
	/// <summary>
	/// Last positive medal ID passed to Create_Medal; it is kept across frees.
	/// </summary>
	int							m_nMedalID = 0;
	
	List<GlobUI_GoodsItem>		m_listNodeVector = new List<GlobUI_GoodsItem>();
	
	List<MedalUI_MedalEquipItem>	m_listMedalVector = new List<MedalUI_MedalEquipItem>();
	
	void Update()
	{
		RefresScrollBtnState();
	}
	
	public void ScrollLeft()
	{
		m_DragPanel.Scroll(-0.2f);
	}
	
	public void ScrollRight()
	{
		m_DragPanel.Scroll(0.2f);
	}
	
	void RefresScrollBtnState()
	{
		if (m_DragPanel.shouldMoveHorizontally)
		{
			// These are exact float compares: the left button hides only at exactly 0 and the
			// right button only at exactly 1.
			m_BtnScrollLeft.SetActive(!(m_ScrollBar.scrollValue == 0.0f));
			m_BtnScrollRight.SetActive(!(m_ScrollBar.scrollValue == 1.0f));
		}
		else
		{
			m_BtnScrollLeft.SetActive(false);
			m_BtnScrollRight.SetActive(false);
		}
	}
	
	GlobUI_GoodsItem GetEmptyItemNode()
	{
		GlobUI_GoodsItem itemNode = null;
		
		if (m_listNodeVector.Count <= m_nUseItemPos)
		{
			// New nodes start inactive and are activated by the Add methods once they are filled.
			GameObject itemObj = (GameObject)GameObject.Instantiate(m_preItem.gameObject);
			itemObj.SetActive(false);
			itemObj.transform.localScale = m_preItem.transform.localScale;
			
			itemNode = itemObj.GetComponent<GlobUI_GoodsItem>();
			
			// Setting transform.parent keeps the world transform, so local scale is set again
			// afterwards to restore the prefab's scale under the grid.
			itemObj.transform.parent = m_selfGrid.transform;
			itemObj.transform.localPosition = Vector3.zero;
			itemObj.transform.localScale = m_preItem.transform.localScale;
			
			m_listNodeVector.Add(itemNode);
		}
		else
		{
			itemNode = m_listNodeVector[m_nUseItemPos];
		}
		
		m_nUseItemPos ++;
		// Names count from 1 here because the counter is raised first; medal nodes below are named
		// from 0.
		itemNode.name = m_nUseItemPos.ToString();
		return itemNode;
	}
	
	MedalUI_MedalEquipItem GetEmptyMedalNode()
	{
		MedalUI_MedalEquipItem itemNode = null;
		
		if (m_listMedalVector.Count <= m_nUseMedalPos)
		{
			GameObject itemObj = (GameObject)GameObject.Instantiate(m_preMedalIcon.gameObject);
			itemObj.transform.localScale = m_preMedalIcon.transform.localScale;
			
			itemNode = itemObj.GetComponent<MedalUI_MedalEquipItem>();
			
			itemObj.transform.parent = m_selfGrid.transform;
			itemObj.transform.localPosition = Vector3.zero;
			itemObj.transform.localScale = m_preMedalIcon.transform.localScale;
			
			m_listMedalVector.Add(itemNode);
		}
		else
		{
			itemNode = m_listMedalVector[m_nUseMedalPos];
		}
		
		itemNode.name = m_nUseMedalPos.ToString();
		m_nUseMedalPos ++;
		return itemNode;
	}

    
	public void FreeAll()
	{
		// Destruction runs over both whole lists, used or hidden, and skips nulls.
		for (int i = 0; i < m_listNodeVector.Count; ++i)
		{
			if (m_listNodeVector[i] != null)
				Destroy(m_listNodeVector[i].gameObject);
		}
		
		m_listNodeVector.Clear();
		
		for (int i = 0; i < m_listMedalVector.Count; ++i)
		{
			if (m_listMedalVector[i] != null)
				Destroy(m_listMedalVector[i].gameObject);
		}
		
		m_listMedalVector.Clear();
		
		m_nUseMedalPos = 0;
		
		m_nUseItemPos = 0;
	}
	
	public void FreeEmptyItemNode()
	{
        // Hide all item list.
		for (int i = 0; i < m_listNodeVector.Count; ++i)
		{
			// Nodes are only hidden, not cleared; the next Add call overwrites them through
			// InitGlobItem.
			m_listNodeVector[i].gameObject.SetActive(false);
		}
		
		m_nUseItemPos = 0;
	}
	
	public void FreeEmptyMedalNode()
	{
        // Hide all medal list.
		for (int i = 0; i < m_listMedalVector.Count; ++i)
		{
			m_listMedalVector[i].gameObject.SetActive(false);
		}
		
		m_nUseMedalPos = 0;
	}
	
	
	
	// ---------------------------
	// Create
	// ---------------------------
	public void Create_Item(List<CQuestItem> listInfos, bool isVip)
	{
        for (int i = 0; i < listInfos.Count; ++i)
        {
            AddRewardItem(listInfos[i].ItemID, listInfos[i].QuantityRequired, listInfos[i].ValidTime, isVip);
        }
	}
	
	public void Create_Value(List<int> listValues, List<Quest_Reward_Type> listTypes)
	{
		int nCount = listValues.Count;
		// An empty value list returns before the count check, so listTypes is not compared in that
		// case.
		if (nCount == 0)
			return;
		
		if (nCount != listTypes.Count)
		{
			Debug.LogError("[Error]Create Reward Value Count Err : " + listValues.Count + "  " + listTypes.Count);
			return;
		}
		
		for (int i = 0; i < nCount; ++i)
		{
			AddRewardValue(listValues[i], listTypes[i]);
		}
	}
	
	public void Create_Medal(int nMedalID, bool isVip = false)
	{
		// Zero or negative IDs add nothing, and neither does a positive ID whose MedalInfo lookup
		// fails.
		if (nMedalID > 0)
		{
			m_nMedalID = nMedalID;
			
			MedalInfo gtInfo = null;
			gtInfo = MedalData.GetMedalInfo(m_nMedalID);
			if (gtInfo != null)
				CreateRewardMedal(m_nMedalID, isVip);
		}
	}
	
	
	public void Reposition()
	{
		if (m_selfGrid != null)
			m_selfGrid.Reposition();
	}
	
	public void AndRewardBegin()
	{
		if (m_DragPanel != null)
		{
			// Sets the wheel factor to 1, then scrolls by -1.5, the same sign ScrollLeft uses.
			m_DragPanel.scrollWheelFactor = 1.0f;
			m_DragPanel.Scroll(-1.5f);
		}
	}
	
	void AddRewardItem(uint itemId, ushort itemCount, int validTime, bool isVip)
	{
		GlobUI_GoodsItem globGoodsItem = GetEmptyItemNode();
        GlobUI_GoodsItem gui = globGoodsItem;
		if (gui != null)
        {
			gui.InitGlobItem(itemId, itemCount, validTime);
			// isVip is written on every call, so a reused node takes the new flag.
			gui.IsVipReward = isVip;
            gui.gameObject.SetActive(true);
        }
        else 
        {
            Debug.LogError("Mission_RewardList AddRewardItem, globGoodsItem can not be null.");
        }
	}
	
	// add the new items int m_widget to show the reward.
	void AddRewardValue(int nValue, Quest_Reward_Type rewardType)
	{
        GlobUI_GoodsItem globGoodsItem = GetEmptyItemNode();
        GlobUI_GoodsItem gui = globGoodsItem;
		if (gui != null)
        {
			// The item type comes from the reward type via QuestData, and the last argument is
			// whether CommonUI.AtlasCommonUIPic is set.
			gui.InitGlobItem(QuestData.GetItemTypeFromRewardType(rewardType), nValue, (CommonUI.AtlasCommonUIPic != null));
			
			// The VIP and the plain rewards from Exp to BindMCoin are treated as contiguous enum ranges.
			// Types outside both keep the node's previous IsVipReward, which can carry over from
			// reuse.
			if (rewardType >= Quest_Reward_Type.Quest_VipReward_Exp && rewardType <= Quest_Reward_Type.Quest_VipReward_BindMCoin)
			{
				gui.IsVipReward = true;
			}
			else if ( rewardType >= Quest_Reward_Type.Quest_Reward_Exp && rewardType <= Quest_Reward_Type.Quest_Reward_BindMCoin )
			{
				gui.IsVipReward = false;
			}
			
            gui.gameObject.SetActive(true);
        }
        else 
        {
            Debug.LogError("Mission_RewardList AddRewardValue, globGoodsItem can not be null.");
        }
    }
	
	void CreateRewardMedal(int nMedalID, bool isVip)
	{
        MedalUI_MedalEquipItem medalEquipItem = GetEmptyMedalNode();
		if (medalEquipItem != null)
		{
            MedalInfo medalInfo = MedalData.GetMedalInfo(nMedalID);
            if (medalInfo != null)
            {
                medalEquipItem.InitEquipItem(medalInfo);
                medalEquipItem.IsVipReward = isVip;
            }
            else
            {
                Debug.LogError("Mission_RewardList AddRewardMedal, gtInfo can not be null.");
            }

			medalEquipItem.gameObject.SetActive(true);
        }
        else 
        {
            Debug.LogError("Mission_RewardList AddRewardMedal, medalItem can not be null.");
        }
	}
}
