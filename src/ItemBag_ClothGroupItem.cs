//-------------------------------------------
// Cloth Group Item Node on ItemBag
//-------------------------------------------
using UnityEngine;
using System.Collections.Generic;

using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic;

public class ItemBag_ClothGroupItem : MonoBehaviour
{

#region Fields & Properties

	[SerializeField] UILabel			m_GroupID;
	[SerializeField] UIInput			m_GroupName;
	[SerializeField] UISprite			m_LockIcon;
	[SerializeField] UISprite			m_VipIcon;
	[SerializeField] BoxCollider		m_Block;
	[SerializeField] UIDragPanelContents[] m_Contents;

	/// <summary>
	/// Set from the attach data in OnCellCreate; selection and rename requests go through it.
	/// </summary>
	private ItemBag_ClothGroup			m_Control;
	/// <summary>
	/// Info last drawn into this cell; it is cached with the id, name and lock state below so
	/// OnCellShow can detect changes.
	/// </summary>
	private ClothGroupInfo				m_ClothGroupInfo;
	private byte						m_nClothGroupID;
	private string						m_strClothGroupName = string.Empty;
	private bool						m_bIsLock;

#endregion
	void SetClothGroupItem(ClothGroupInfo info)
	{
		if(info == null)
		{
			Debug.Log("Set Cloth Group Item Error: info is null");
			return;
		}
		m_GroupID.text = info.m_nGroupID.ToString();
		m_GroupName.text = info.m_strGroupName;
        // A group with a VIP level requirement is unlocked only for a VIP player at or above that
        // level, e.g. a requirement of 3 with VIP level 2 stays locked; locked cells show the lock
        // icon and enable the block.
        if(info.m_nVipLevReq > 0)
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if(player != null && player.RoleAttr != null && player.RoleAttr.IsVIP && player.RoleAttr.VIPLevel >= info.m_nVipLevReq)
            {
				m_bIsLock = false;
                m_LockIcon.gameObject.SetActive(false);
                m_Block.gameObject.SetActive(false);
            }
            else
            {
				m_bIsLock = true;
                m_LockIcon.gameObject.SetActive(true);
                m_Block.gameObject.SetActive(true);
            }
        }
        else
        {
			m_bIsLock = false;
            m_LockIcon.gameObject.SetActive(false);
            m_Block.gameObject.SetActive(false);
        }
        if(info.m_nVipLevReq > 0)
        {
            m_VipIcon.gameObject.SetActive(true);
            // The sprite name is built from the required level, and the scale is taken from the
            // atlas for that sprite.
            m_VipIcon.spriteName = "vip_" + info.m_nVipLevReq.ToString();
            m_VipIcon.cachedTransform.localScale = GlobalFunc.SpriteScale(m_VipIcon.atlas, m_VipIcon.spriteName);
        }
        else
        {
            m_VipIcon.gameObject.SetActive(false);
        }
		m_ClothGroupInfo = info;
		m_nClothGroupID = info.m_nGroupID;
		m_strClothGroupName = info.m_strGroupName;
	}
	
	void OnCellCreate(List<object> attachData)
	{
		// The attachData order follows the AttachData calls in ItemBag_ClothGroupList.Awake: the
		// control first, then the draggable panel.
		m_Control = (ItemBag_ClothGroup)attachData[0];
		UIDraggablePanel draggablePanel = (UIDraggablePanel)attachData[1];
        // Every drag content in the cell gets the panel, walking the array from last to first.
        for (int i = m_Contents.Length; i-- > 0; )
            m_Contents[i].draggablePanel = draggablePanel;
	}
	void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }
	void OnCellShow(object refreshData)
	{
		ClothGroupInfo info = (ClothGroupInfo)refreshData;
		if(info != null)
		{
			bool bIsLock = false;
			if(info.m_nVipLevReq > 0)
        	{
            	PlayerBase player = CommonLogicData.MainPlayer;
            	if(player != null && player.RoleAttr != null && player.RoleAttr.IsVIP && player.RoleAttr.VIPLevel >= info.m_nVipLevReq)
            	{
					bIsLock = false;
            	}
            	else
            	{
					bIsLock = true;
            	}
        	}
			// The cell is redrawn only when the info, id, name, displayed input text or lock state
			// differ from what it shows.
			if(m_ClothGroupInfo == null || m_ClothGroupInfo != info || 
				m_nClothGroupID != info.m_nGroupID || !m_strClothGroupName.Equals(info.m_strGroupName) ||
				!m_GroupName.text.Equals(info.m_strGroupName) || !m_bIsLock.Equals(bIsLock))
			{
				SetClothGroupItem(info);
			}
		}
	}
	void OnSelectClothGroup()
	{
		if(m_Control != null)
		{
			m_Control.SelectClothGroup(m_nClothGroupID);
		}
	}
	void OnFinishInput()
	{
		// An emptied name falls back to the stored group name instead of being sent.
		if(m_GroupName.text.Length == 0)
		{
			m_GroupName.text = m_strClothGroupName;
		}
		// Only a changed name is sent to the server.
		if(!m_GroupName.text.Equals(m_strClothGroupName))
		{
			m_Control.UpdateClothGroupName(m_nClothGroupID, m_GroupName.text);
		}
	}
}
