/*
 * One exchange offer row: it shows the reward item and its coin price, and enables the exchange
 * button only when the player holds enough of the exchange item. A click confirms the cost in a
 * tip box, then asks the owning control to send the exchange by offer index.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.MagicArray;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.MagicArray;
using PrideLor.Client.Data.Item;

public class MagicArray_ExchangeItem : DragpanelItem
{
	[SerializeField]
	private GlobUI_GoodsItem m_ExchangeItem;

	[SerializeField]
	private UIImageButton m_BtnExchange;

	[SerializeField]
	private UILabel m_LabelPoint;

	MagicArray_ExchangeControl m_Control;

	/// <summary>
	/// The server-side offer index sent on exchange; it is reset to 0 when the row is hidden.
	/// </summary>
	public ushort m_nExchangeIndex;

	MagicArrayExchangeInfo m_ExchangeInfo;

	public override void OnHideItem()
	{
		ClearExchangeItem();
	}

	public void InitExchaneItem (MagicArrayExchangeInfo info, MagicArray_ExchangeControl control)
	{
		m_ExchangeInfo = info;

		m_Control = control;

		m_nExchangeIndex = info.m_nIndex;

		m_LabelPoint.text = info.m_nLwCoinCount.ToString();

		// A null reward or item ID 0 leaves the reward icon in whatever state it had, which after
		// ClearExchangeItem is hidden.
		if(info.m_ExchangeItem != null && info.m_ExchangeItem.m_nItemID != 0)
		{
			m_ExchangeItem.gameObject.SetActive(true);

			m_ExchangeItem.InitGlobItem(info.m_ExchangeItem.m_nItemID, info.m_ExchangeItem.m_nCount, info.m_ExchangeItem.m_nMatune);
		}

		if(m_BtnExchange != null)
		{
			uint playerLWCoinCount = 0;

		    PlayerBase player = CommonLogicData.MainPlayer;
		    if (player != null && player.RoleItem != null)
		    {
				playerLWCoinCount = player.RoleItem.GetAllItemTotalCount(MagicArrayData.m_nExchangeItemID);
			}

			// Example: a price of 10 with 9 held disables the button, and 10 held enables it.
			if(info.m_nLwCoinCount > playerLWCoinCount)
			{
				m_BtnExchange.isEnabled = false;
			}
			else
			{
				m_BtnExchange.isEnabled = true;
			}
		}
	}

	void ClearExchangeItem()
	{
		m_ExchangeItem.gameObject.SetActive(false);

		m_BtnExchange.isEnabled = false;

		m_ExchangeInfo = null;

		m_LabelPoint.text = string.Empty;

		m_nExchangeIndex = 0;
	}

	void OnClickExchangeBtn()
	{
		if(m_ExchangeInfo != null)
		{
			List<RewardItemElem> list = new List<RewardItemElem>();

			RewardItemElem elem = new RewardItemElem();

			elem.m_nItemID = MagicArrayData.m_nExchangeItemID;

			// The price is cast to ushort for the cost list, so it is only shown correctly up to
			// 65535.
			elem.m_nCount = (ushort)m_ExchangeInfo.m_nLwCoinCount;

			list.Add(elem);

			string tips = GlobalFunc.GetExchangeTips(list);

			TipsBoxMgr.ShowYesNoTipsBox(tips, RequestExchangeitem, null);
		}
		else
		{
			Debug.LogError("MagicArray_ExchangeItem m_ExchangeInfo can not be null.");
		}
	}

	/// <summary>
	/// m_Control is only set by InitExchaneItem, so nothing is sent for a row that was never
	/// initialised.
	/// </summary>
	void RequestExchangeitem()
	{
		if(m_Control != null)
		{
			m_Control.RequestExchangeItem(m_nExchangeIndex);
		}
	}
}
