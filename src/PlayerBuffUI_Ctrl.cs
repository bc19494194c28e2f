/*
 * Shows the player's active buffs as a scrolling list grouped under per-type titles. Opening the
 * window sends a request for all buffs. The reply, and each successful removal reply, runs Init.
 * Init hides everything, then lays out titles and pooled item rows from the top down, starting at
 * m_InitPos and using a shared position cursor. Rows call back into RequestUnApply to ask the
 * server to remove a buff.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.PlayerBuff;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;

public class PlayerBuffUI_Ctrl : UIWnd
{
	[SerializeField]
	private GameObject[] m_TitleGroups;
	[SerializeField]
	private Transform m_InitPos;
	[SerializeField]
	private int m_ItemHeight;
	[SerializeField]
	private int m_TitleHeight;
	
	[SerializeField]
	private GameObject m_ItemPreb;
	[SerializeField]
	private UIDraggablePanel m_ParentPanel;
	
	[SerializeField]
	private Transform m_ItemParent;
	[SerializeField]
	private UILabel m_LabelTips;
	
	private ItemCache<PlayerBuffUI_Item> m_ItemCache;
	
	/// <summary>
	/// Layout cursor holding the y of the centre of the last placed element; HideAllUI resets it to
	/// the start position.
	/// </summary>
	private float m_ShowPos;
	
	/// <summary>
	/// Height of the last placed element, so the next step down is half of this plus half of the
	/// new element's height.
	/// </summary>
	private float m_PreItemHeight;
	
	public override PrideLor.Client.Common.UIFlag UIID
	{
		get
		{
			return PrideLor.Client.Common.UIFlag.ui_playerbuff;
		}
	}
	
	public override void OnShowWnd (WndData wndData)
	{
		// 先从服务器端获取Buff信息.
		GameMsg_C2S_GetAllBuff msg = new GameMsg_C2S_GetAllBuff();
		NetworkMgr.SendMsg(msg);
		// The text is set here, but the label stays hidden until Init finds no rows.
		m_LabelTips.text = SystemTips.GetTipsContent("Buff_NoBuff");

		base.OnShowWnd (wndData);
	}
	
	void Start()
	{
		// 注册消息回调.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetAllBuff, OnGetAllBuff);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UnApplyBuff, OnApplyTransform);
	}
	
	private void Init()
	{
		// 初始化.
		if (m_ItemCache == null)
		{
			m_ItemCache = new ItemCache<PlayerBuffUI_Item>(m_ItemPreb, m_ItemParent);
		}

		// 先隐藏掉一切
		HideAllUI();

		int nTotalCount = 0;

		BuffType buffType = BuffType.Exp;
		while (buffType < BuffType.Max)
		{
			// 判断该种类型的Buff是否有数值.
			List<BuffInfo> list = PlayerBuffData.GetByType(buffType);
			if (list.Count > 0)
			{
				// 根据不同的标题来显示.
				if (m_TitleGroups.Length >= (byte)buffType)
				{
					// The first title sits exactly at the start position, and any later title
					// steps down. For example, with title height 40 and item height 60, the first
					// title is at the start, its first row is 50 lower, each further row is 60
					// lower, and the next title is 50 below the last row.
					if (!Mathf.Approximately(m_ShowPos, m_InitPos.localPosition.y))
					{
						m_ShowPos -= (m_TitleHeight + m_PreItemHeight) * 0.5f;
					}

					int nIndex = (int)buffType - 1;
					m_TitleGroups[nIndex].SetActive(true);
					Vector3 vTitlePos = m_TitleGroups[nIndex].transform.localPosition;
					vTitlePos.y = m_ShowPos;
					m_TitleGroups[nIndex].transform.localPosition = vTitlePos;
					m_PreItemHeight = m_TitleHeight;
				}

				for (int i = 0; i < list.Count; ++i)
				{
					// Rows come from the pool emptied by HideAllUI; a null row is skipped and not
					// counted.
					PlayerBuffUI_Item item = m_ItemCache.OccupyItem();
					if (item != null)
					{
						item.SetDragPanelContents(m_ParentPanel);
						item.SetBuffCtrl(this);
						++nTotalCount;
						//计算高度.
						m_ShowPos -= (m_ItemHeight + m_PreItemHeight) * 0.5f;
						item.InitInfo(list[i]);
						Vector3 vItemPos = Vector3.zero;
						vItemPos.y = m_ShowPos;
						item.transform.localPosition = vItemPos;
						m_PreItemHeight = m_ItemHeight;
					}
				}
			} 

			buffType = (BuffType)((byte)buffType + 1);
		}

		// 重设scroll view的位置
		m_ParentPanel.ResetPosition();

		if (nTotalCount == 0)
		{
			m_LabelTips.gameObject.SetActive(true);
		}
	}
	
	private void OnGetAllBuff(GameMsgBase msg)
	{
		Init();
	}
	
	private void OnApplyTransform(GameMsgBase msg)
	{
		GameMsg_S2C_UnApplyBuff unApplyMsg = msg as GameMsg_S2C_UnApplyBuff;
		
		if (unApplyMsg != null)
		{
			// The error field holds a tips key; on success the list is rebuilt from the stored
			// buff data.
			if (!string.IsNullOrEmpty(unApplyMsg.m_strError))
			{
				TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(unApplyMsg.m_strError), null);
			}
			else
			{
				Init();	
			}
		}
	}
	
	#region check hide UI
	
	private void HideAllUI()
	{
		m_LabelTips.gameObject.SetActive(false);
		for (int i = 0; i < m_TitleGroups.Length; ++i)
		{
			m_TitleGroups[i].SetActive(false);
		}
		
		if (m_ItemCache != null)
		{
			// The pool is reset so that Init occupies rows again from scratch.
			m_ItemCache.ResetCache();
		}

		m_ShowPos = m_InitPos.localPosition.y;
		m_PreItemHeight = 0;
	}
	
	#endregion
	
	public void RequestUnApply(BuffInfo info)
	{
		// The reply arrives as MSG_S2C_UnApplyBuff and is handled by OnApplyTransform.
		GameMsg_C2S_UnApplyBuff msg = new GameMsg_C2S_UnApplyBuff();
		msg.m_GeneId = info.m_nGeneID;
		
		NetworkMgr.SendMsg(msg);
	}
	
	private void OnClickClose()
	{
		UIMgr.CloseUI(this);
	}
}
