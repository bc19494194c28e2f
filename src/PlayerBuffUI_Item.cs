/*
 * One row of the buff list, filled in by InitInfo from a BuffInfo. The buff's source type picks
 * the picture: a VIP sprite with a countdown, a double-exp sprite with fixed activity text, or an
 * item icon loaded asynchronously with a countdown. GetCdTime formats the remaining seconds and
 * also turns the once-per-second countdown in Update on or off. The remove button opens a yes/no
 * box, and a yes goes through the owning PlayerBuffUI_Ctrl set by SetBuffCtrl.
 */
using UnityEngine;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.PlayerBuff;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.VIP;

public class PlayerBuffUI_Item : CacheItemBase
{
	[SerializeField]
	private UITexture m_SpriteIcon;
	[SerializeField]
	private GameObject m_LoadingTexture;
	[SerializeField]
	private UILabel m_LabelExpPercent;
	[SerializeField]
	private UILabel m_LabelTime;
	[SerializeField]
	private GameObject m_ContentPercent;
	[SerializeField]
	private GameObject m_BtnUnapply;
	[SerializeField]
	private UISprite m_SpriteVip;
	[SerializeField]
	private UIDragPanelContents m_DragPanelContents;
	[SerializeField]
	private Texture2D m_DefaultTexture;
	[SerializeField]
	private UISprite m_SpriteDoubleExp;
	
	private PlayerBuffUI_Ctrl m_PlayerBuffCtrl;
	
	private bool m_bNeedRefreshTime;	// 需要Update中刷新时间.

	/// <summary>
	/// Seconds left; -1 means permanent, while 0 and other negatives show no time.
	/// </summary>
	private int m_Time;			// 剩余时间.
	
	private BuffInfo m_BuffInfo;
	
	private string m_LoadedItemName;
	
	/// <summary>
	/// Id of the icon last requested; together with m_ItemInfo it stops SetIcon from reloading the
	/// same icon.
	/// </summary>
	private uint m_ItemID;
	private CItemInfo m_ItemInfo;
	/// <summary>
	/// Seconds accumulated toward the next one-second tick.
	/// </summary>
	private float m_CalcTime;
	
	public void InitInfo(BuffInfo info)
	{
		// Reset first because rows are reused from a pool; GetCdTime below turns the countdown
		// back on only for a positive time.
		m_bNeedRefreshTime = false;
		m_CalcTime = 0.0f;
		m_BuffInfo = info;
		// 判断是否存在 Unapply按钮.
		m_BtnUnapply.SetActive(info.m_bCanRemove);
		EnableLoadingTexture(false);

		if (info.m_nPercent != 0)
		{
			m_ContentPercent.SetActive(true);
			m_LabelExpPercent.text = info.m_nPercent + "%";
		}
		else
		{
			m_ContentPercent.SetActive(false);
		}

		if (info.m_nBuffSrcType == (byte)BuffSrcType.QQ_VIP )		// QQ VIP.
		{
			m_SpriteIcon.gameObject.SetActive(false);
			m_SpriteDoubleExp.gameObject.SetActive(false);
			m_SpriteVip.gameObject.SetActive(true);
			m_SpriteVip.spriteName = VIPData.GetVIPSpriteName(VIPData.Instance.VIPInfo.m_bValid, VIPData.Instance.VIPInfo.m_nLevel);
			// QQ VIP.
			m_Time = info.m_nLeftTime;
			m_LabelTime.text = GetCdTime(m_Time);
		}
		else if (info.m_nBuffSrcType == (byte)BuffSrcType.SERVER_ACTIVITY )		// 运营活动.
		{
			// 运营活动.
			m_SpriteIcon.gameObject.SetActive(false);
			m_SpriteDoubleExp.gameObject.SetActive(true);
			m_SpriteVip.gameObject.SetActive(false);
			m_bNeedRefreshTime = false;
			m_LabelTime.text = SystemTips.GetTipsContent("PlayerBuff_Activity");
		} 
		else
		{
			// 此时应该是 Item的BuffId
			m_SpriteDoubleExp.gameObject.SetActive(false);
			m_SpriteIcon.gameObject.SetActive(true);
			m_SpriteVip.gameObject.SetActive(false);
			SetIcon(info.m_strItemType);
			// 剩余的时间根据buff Type来计算.
			m_Time = info.m_nLeftTime;
			if (m_Time <= 0)
			{
				// 还需要根据自身物品的类型判断一下.
				// 由于没有向服务器发送请求去获取剩余时间，而是计算主角色身上的物品，所以很有可能与服务器端记录的时间戳不一致，不准确。
				PlayerBase player = CommonLogicData.MainPlayer;
				if (player != null && player.RoleItem != null)
				{
					CItemBase baseItem = player.RoleItem.GetItemByType(info.m_strItemType);
					if (baseItem != null)
					{
						m_Time = baseItem.Matune;
					}
				}
			}

			m_LabelTime.text = GetCdTime(m_Time);
		}
	}
	
	private void EnableLoadingTexture(bool isEnable)
	{
		m_LoadingTexture.SetActive(isEnable);
	}
	
	private void LoadIconFinish(string strKey)
	{
		Texture tex = IconLoader.GetTexture(strKey);
		if (tex != null)
		{
			m_SpriteIcon.mainTexture = tex;
			m_SpriteIcon.transform.localScale = CommonFunc.GetTextureScale(tex);
		}
		else
		{
			// 图片不存在，替换为缓存的默认图片.
			SetToDefaultBufferIcon();
			Debug.Log("PlayerBuffUI_Item SetIcon, There is no texture : " + strKey);
		}
		
		EnableLoadingTexture(false);
	}
	
	private void SetIcon(uint itemID)
	{
		// Loads only when nothing is cached or the id changed; an unknown id leaves m_ItemInfo
		// null, so the next call tries again.
		if (m_ItemInfo == null || m_ItemID == 0 || m_ItemID != itemID)
		{
			CItemInfo item = ItemDataMgr.GetByID(itemID);
			if (item != null)
			{
				m_LoadedItemName = item.m_strIcon;
				EnableLoadingTexture(true);
				IconLoader.LoadTextureAsync(item.m_strIcon, LoadIconFinish);
			}
			m_ItemInfo = item;
			m_ItemID = itemID;
		}
	}
	
	void OnDisable()
	{
		// Releasing the texture and clearing m_ItemInfo makes a row reactivated from the pool
		// reload its icon, even for the same id.
		if (m_LoadedItemName != null)
		{
			SetToDefaultBufferIcon();
			IconLoader.ReleaseTexture(m_LoadedItemName, LoadIconFinish);
		}

		m_ItemInfo = null;
		m_LoadedItemName = null;
	}
	
	void OnDestroy()
	{
		if (m_LoadedItemName != null)
		{
			SetToDefaultBufferIcon();
			IconLoader.ReleaseTexture(m_LoadedItemName, LoadIconFinish);
		}
		
		m_ItemInfo = null;
		m_LoadedItemName = null;
	}
	
	public void SetBuffCtrl(PlayerBuffUI_Ctrl ctrl)
	{
		m_PlayerBuffCtrl = ctrl;
	}
	
	public void SetDragPanelContents(UIDraggablePanel dragpanel)
	{
		m_DragPanelContents.draggablePanel = dragpanel;
	}
	
	private void OnClickUnApplyTransform()
	{
		// A yes runs UnapplyBuffCallBk; a no sends nothing.
		TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Transform_UnapplyBuffTips"), UnapplyBuffCallBk, null);
	}
	
	private void UnapplyBuffCallBk()
	{
		if (m_PlayerBuffCtrl != null)
		{
			// The removable flag is checked again when the box is confirmed, not only when the
			// button was shown.
			if (m_BuffInfo != null && m_BuffInfo.m_bCanRemove)
			{
				m_PlayerBuffCtrl.RequestUnApply(m_BuffInfo);
			}
		}
	}
	
	void Update()
	{
		if (m_bNeedRefreshTime)
		{
			m_CalcTime += Time.deltaTime;
			// Each full second lowers m_Time by one; the accumulator is set back to zero rather
			// than reduced by one.
			if (m_CalcTime >= 1.0f)
			{
				m_Time--;
				// 显示时间.
				m_LabelTime.text = GetCdTime(m_Time);
				if (m_Time <= 0.0f)
				{
					// GetCdTime(0) returns an empty string, so the label is cleared.
					m_LabelTime.text = GetCdTime(0);		// 到时间以后停止计时.
					m_bNeedRefreshTime = false;
				}
				
				m_CalcTime = 0.0f;
			}
		}
	}
	
	private string GetCdTime(int times)
	{
		string str = string.Empty;
		// Only -1 and positive values change m_bNeedRefreshTime; 0 and other negatives return an
		// empty string and leave the flag as it is.
		if (times == -1)
		{
			// 永久
			m_bNeedRefreshTime = false;
			str = SystemTips.GetTipsContent("ItemBag_Forever");
		}
		else if (times > 0)
		{
			m_bNeedRefreshTime = true;
			GameTime gTime = new GameTime(times);
			// Days show as days plus hours, otherwise hours show as HH:MM:SS, otherwise MM:SS. For
			// example, 0 days, 1 hour, 5 minutes and 3 seconds gives 01:05:03.
			if (gTime.Day > 0)
			{
				str = gTime.Day.ToString() + SystemTips.GetTipsContent("ItemBag_Day")
					+ gTime.Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
			}
			else if (gTime.Hour > 0)
			{
				str = gTime.Hour.ToString("D2") + ":" 
					+ gTime.Minute.ToString("D2") + ":" + gTime.Second.ToString("D2");
			}
			else
			{
				str = gTime.Minute.ToString("D2") + ":" + gTime.Second.ToString("D2");
			}
		}
		
		return str;
	}
	
	private void SetToDefaultBufferIcon()
	{
		m_SpriteIcon.mainTexture = m_DefaultTexture;
		m_SpriteIcon.transform.localScale = CommonFunc.GetTextureScale(m_DefaultTexture);
	}
}
