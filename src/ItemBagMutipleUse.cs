/*
 * Runs a popup for using several of one bag item at once: InitData fills the title, the "/total"
 * label and a starting count of 1, the add button and the text input change the count, and
 * OnConfirmClick checks that count before a yes/no box whose callback ConfirmUseItem sends the use
 * request. Holding the add button makes Update repeat increments at a shrinking interval, while a
 * short tap adds one on release. The success reply, registered in Start, shows a result tip, and
 * OnCancelClick then clears the state and hides the popup.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;
using static PrideLor.Client.Data.StaticData;

public class ItemBagMutipleUse : NetMonoBehaviour
{
	[SerializeField]
	UILabel		m_Title;
	[SerializeField]
	UIInput		m_InputLabel;
	[SerializeField]
	UILabel		m_TotalLabel;
	
	/// <summary>
	/// Current delay between repeated increments while the add button is held; Update shortens it
	/// and OnPressAdd restores 0.3 on release.
	/// </summary>
	float m_intervalTime = 0.3f;
	[SerializeField]
	UnityEngine.GameObject		m_addBtn;
	
	[SerializeField]
	Color	m_colorRed = Color.white;
	
	private CItemBase	m_itemBase;
	private int		m_totalCount;
	private int		m_count;
	private string	m_tips = string.Empty;
	
	private bool	m_isPress = false;
	private float 	m_PressTime = 0;
	/// <summary>
	/// Counts the increments made by holding, so that release can tell a tap (zero) from a hold.
	/// </summary>
	private int 	m_addCount = 0;
	
	void Update()
	{
		if( m_isPress )
		{
			m_PressTime += Time.deltaTime;

			
			if (m_PressTime > m_intervalTime)
			{
				
				// Subtracting the interval instead of zeroing the timer keeps the leftover time
				// for the next step.
				m_PressTime -= m_intervalTime;
				
				// Each repeat comes 0.02 seconds sooner: 0.3, 0.28, 0.26 and so on; after fourteen
				// steps the floor below holds the interval at 0.03.
				m_intervalTime = m_intervalTime - 0.02f;
				
				if (m_intervalTime < 0.03f)
				{
					m_intervalTime = 0.03f;
				}
				
				m_addCount ++;
				
				m_count++;	
				
				// The count is capped at the item total, so holding past it leaves the total
				// shown.
				if( m_count > m_totalCount )
					m_count = m_totalCount;
				
				m_InputLabel.text = m_count.ToString();				
			}

		}
	}

	// Use this for initialization
	void Start () {
		UIEventListener.Get(m_addBtn).onPress += OnPressAdd;
		// Success replies for multiple use arrive through OnUseSuc while this handler is
		// registered.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UseMutipleItemSuc, OnUseSuc);
	}
	

	void OnCancelClick()
	{
		m_itemBase = null;
		m_totalCount = 0;
		m_count = 1;
		m_tips = string.Empty;
		m_isPress = false;
		gameObject.SetActive(false);
	}

	public void	InitData(string tips, int itemCount, CItemBase itemBase)
	{
		//物品使用弹框
		string title = SystemTips.GetTipsContent("MutipleItemUse_UseTitle", string.Empty, itemCount.ToString(), itemBase.ItemInfo.m_strName);
		InitData(tips, itemCount, itemBase, title);
	}
	
	/// <summary>
	/// Overload that takes a ready title; both overloads reset the count to 1 and store the total
	/// that later caps the add button and the confirm check.
	/// </summary>
	public void	InitData(string tips, int itemCount, CItemBase itemBase, string title)
	{
		m_tips = tips;
		m_TotalLabel.text = "/" + itemCount.ToString();
		m_InputLabel.text = "1";
		m_count = 1;
		m_totalCount = itemCount;
		m_Title.text = title;
		
		m_itemBase = itemBase;
	}
	
	void OnConfirmClick()
	{
		// The typed text is the final count; text that does not parse resets the field to 1 and
		// stops here.
		if( int.TryParse( m_InputLabel.text, out m_count) == false )
		{
			m_InputLabel.text = "1";
			return;
		}
		
		if( m_count == 0)
		{
			//确认按钮提示,使用数量为0
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("MutipleItemUse_ItemNull"), null);
			return;
		}

		if (m_count > m_totalCount)
		{
			//确认按钮提示,使用数量大于物品数量
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("MutipleItemUse_ItemNotEnough"), null);
			return;
		}

		// m_itemBase goes to the yes/no box as the parameter later handed to ConfirmUseItem.
		TipsBoxMgr.ShowYesNoTipsBox(m_tips,  ConfirmUseItem, m_itemBase, null, null);		
	}
	
	void		ConfirmUseItem(object param)
	{
		CItemBase itemBase = (CItemBase)param;
		Item_Column	column = (Item_Column)itemBase.m_nColumn;
		ushort index = itemBase.m_nIndex;
		// A request is sent only for columns whose value lies from 0 to 4, or for the wedding ring
		// column; for any other column nothing is sent and the popup stays open.
		if(( (int)column >= 0 && (int) column <=4) || column == Item_Column.ItemPlayerColumn_WeddingRing)
		{	
			NetworkMgr.SendMsg(new GameMsg_C2S_UseMutipleItem
			{
					nColumn = itemBase.m_nColumn,
					nIndex = index,
					nItemId = itemBase.m_ItemInfo.m_nType,
					nCount = m_count,
				});
			
			// Expandable packets or boxes close the popup right away; other items keep it open
			// until OnUseSuc closes it.
			if(itemBase.ItemInfo.IsPacketExpandable() || itemBase.ItemInfo.IsBoxExpandable() || itemBase.ItemInfo.IsDynamicBoxExpandable())
			{
				OnCancelClick();
			}
			//等待服务器反馈
			MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_UseItemFailed
			                        ,GameMsgType.MSG_S2C_UseMutipleItemSuc
			                        ,GameMsgType.MSG_S2C_OpenBoxResult
			                        ,GameMsgType.MSG_S2C_OpenPackageResult
			                        );
		}
	}
	
	void OnUseSuc(GameMsgBase msg)
	{
		GameMsg_S2C_UseMutipleItemSuc Msg = msg as GameMsg_S2C_UseMutipleItemSuc;
		if (Msg != null)
		{
			CItemInfo itemInfo = ItemDataMgr.GetByID(Msg.nTypeId);
			if (null != itemInfo)
			{
				//确认按钮提示,使用成功
				string _tips = SystemTips.GetTipsContent("MutipleItemUse_UseSuc", string.Empty, Msg.nCount.ToString(), itemInfo.m_strName);
				// The server text from the reply is appended on its own line after the formatted
				// success message.
				_tips += "\n" + Msg.nStr;
				TipsBoxMgr.ShowOKTipsBox(_tips, OnCancelClick);
			}
			else
			{
				// With no item data for the returned type id, the popup just closes without a tip.
				OnCancelClick();
			}
		}
	}

	private void OnSubmit(string text)
	{
		if (int.TryParse (text, out m_count))
		{
			if (m_count > m_totalCount)
			{
				// Too large a value only turns the input text m_colorRed; the count is checked
				// again in OnConfirmClick.
				m_InputLabel.label.color = m_colorRed;
			}
		}
		else
		{
			m_InputLabel.text = "1";
		}
	}
	
	private void OnPressAdd (GameObject go, bool isPress)
	{
		m_isPress = isPress;
		if (!isPress)
		{
			// No repeat happened while the button was held, so the press counts as a single tap of
			// one.
			if (m_addCount == 0)
			{
				m_count ++;
				
				if( m_count > m_totalCount )
					m_count = m_totalCount;
				
				m_InputLabel.text = m_count.ToString();	
			}

			// Resetting the timer, the counter and the interval makes the next hold start again at
			// the slow 0.3 second pace.
			m_PressTime = 0;
			m_addCount = 0;
			m_intervalTime = 0.3f;
		}
	}
}
