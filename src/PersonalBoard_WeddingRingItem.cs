/*
 * Shows one ring in the list: its name, intimacy value and icon. SetRingItemInfo looks up the item
 * data by id and starts an asynchronous icon load, and LoadIconFinish applies the icon. OnHideItem
 * releases the icon. A press sends the tips FSM an event to show, and a release or a drag sends
 * one to hide.
 */
using UnityEngine;

public class PersonalBoard_WeddingRingItem : DragpanelItem
{
	[SerializeField]
	private UILabel m_LabelRingName = null;

	[SerializeField]
	private UILabel m_LabelIntimacy = null;

	[SerializeField]
	private UITexture m_SpriteRingIcon = null;

	[SerializeField]
	private GameObject m_LoadingTexture = null;

	[SerializeField]
	private PlayMakerFSM m_FsmRingItem=null;

	/// <summary>
	/// 0 means the item holds no ring; together with m_RingInfo it lets SetRingItemInfo skip a ring
	/// that is already shown.
	/// </summary>
	private uint m_nItemID = 0;
	
	private PrideLor.Client.Data.Couple.WeddingRingInfo m_RingInfo=null;

	/// <summary>
	/// Keeps OnPressRing and OnReleaseRing paired, so each press sends at most one show and one
	/// hide.
	/// </summary>
	private bool m_bIsShowTips=false;
	
	private string m_strIconName=string.Empty;
	
	#region Override Funcions
	public override void OnHideItem()
	{
		ClesrRingItem();
	}
	#endregion
	
	#region Load Icon
	private void LoadIconFinish(string strKey)
	{
		Texture texIcon = PrideLor.Client.Loader.IconLoader.GetTexture(strKey);
		
		if (texIcon != null)
		{
			m_SpriteRingIcon.gameObject.SetActive(true);
			m_SpriteRingIcon.mainTexture = texIcon;
			
			m_SpriteRingIcon.transform.localScale=PrideLor.Client.Common.CommonFunc.GetTextureScale(texIcon);
		}
		else
		{
			m_SpriteRingIcon.gameObject.SetActive(false);
			Debug.Log("PersonalBoard_WeddingRingItem LoadIconFinish, There is no Texture : " + strKey);
		}
		
		m_LoadingTexture.SetActive(false);
	}
	#endregion

	/// <summary>
	/// Does nothing when the same item id is already set. If the item data is not found, nothing is
	/// recorded, the icon stays hidden and the labels keep their old text.
	/// </summary>
	public void SetRingItemInfo(PrideLor.Client.Data.Couple.WeddingRingInfo ringInfo)
	{
		if (m_RingInfo == null || m_nItemID == 0 || m_nItemID != ringInfo.m_nItemID)
		{
			m_SpriteRingIcon.gameObject.SetActive(false);
			
			// 获取物品信息
			PrideLor.Client.Data.Item.CItemInfo itemInfo = PrideLor.Client.Data.StaticData.ItemDataMgr.GetByID(ringInfo.m_nItemID);
			if (itemInfo!=null)
			{
				m_strIconName=itemInfo.m_strIcon;
				m_LoadingTexture.SetActive(true);
				
				// 下载item的icon
				PrideLor.Client.Loader.IconLoader.LoadTextureAsync(itemInfo.m_strIcon, LoadIconFinish);
				
				m_LabelRingName.text=itemInfo.m_strName;
				m_LabelIntimacy.text=ringInfo.m_nIntimacy.ToString();
				
				m_nItemID = ringInfo.m_nItemID;
				m_RingInfo = ringInfo;
			}
		}
	}
	
	private void Start()
	{
		UIEventListener.Get(gameObject).onPress += OnPressRingItem;
		
		UIEventListener.Get(gameObject).onDrag += OnDragRingItem;
	}

	/// <summary>
	/// Clearing the id makes the next SetRingItemInfo load again; the icon is released and its
	/// callback removed only if one was requested.
	/// </summary>
	private void ClesrRingItem()
	{
		m_nItemID=0;
		m_RingInfo=null;
		if(string.IsNullOrEmpty(m_strIconName)==false)
		{
			PrideLor.Client.Loader.IconLoader.ReleaseTexture(m_strIconName,LoadIconFinish);
			m_strIconName=string.Empty;
		}
	}
	
	private void OnPressRingItem(GameObject go, bool ispressed)
	{
		if (ispressed)
		{
			if (m_bIsShowTips==false)
			{
				m_bIsShowTips=true;
				m_FsmRingItem.SendEvent("OnPressRing");
			}
		}
		else
		{
			if (m_bIsShowTips)
			{
				m_bIsShowTips=false;
				m_FsmRingItem.SendEvent("OnReleaseRing");
			}
		}
	}

	/// <summary>
	/// Dragging hides the tips the same way a release does.
	/// </summary>
	private void OnDragRingItem(GameObject go, Vector2 delta)
	{
		if ( m_bIsShowTips)
		{
			m_bIsShowTips=false;
			m_FsmRingItem.SendEvent("OnReleaseRing");
		}
	}
}
