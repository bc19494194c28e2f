/*
 * Runs the create-group panel: opening it resets the name, intro, word counter and logo choice,
 * and picking a logo records its id. On confirm it checks for a name and for an item of type
 * m_nDanceGroupCard in the main player's inventory, then hands the request to the hall control;
 * without the item it offers to buy one through the mall cart.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Logic.Tips;

public class DanceGroupHallUI_Create : MonoBehaviour
{
	#region SeriazFields
	[SerializeField]
	private DanceGroupHallUI_Control m_Control;
	[SerializeField]
	private DanceGroupHallUI_LogoList m_LogoList;
	[SerializeField]
	private UIInput m_DanceGroupName;
	[SerializeField]
	private UIInput m_DanceGroupIntro;
	[SerializeField]
	private UILabel m_WordCount;
    #endregion

	#region Field
    public ushort				m_LogoId;
    /// <summary>
    /// Item type that must be owned to create a group; it is also the id sent to the cart.
    /// </summary>
    private uint                m_nDanceGroupCard = 31010; 
    #endregion

	#region Public Method
    public void InitCreate()
    {
        m_DanceGroupName.text = string.Empty;
        m_DanceGroupIntro.text = string.Empty;
        // Shows half the input's character count out of 100, e.g. 40 counted characters show
        // 20/100.
        m_WordCount.text = (m_DanceGroupIntro.curCharCount / 2).ToString() + "/" + 100;
        // Logo 1 stays the choice until a logo item is clicked.
        m_LogoId = 1;
        m_LogoList.InitLogoList();
    }


    public void CloseCreateUI()
    {
        gameObject.SetActive(false);
    }


    public void OnChooseLogo(GameObject go)
    {
        if (go != null)
        {
            DanceGroupHallUI_LogoItem item = go.GetComponent<DanceGroupHallUI_LogoItem>();
            if (item != null)
            {
                m_LogoId = item.m_LogoId;
            }
        }
    }

    #endregion

    #region MonoBehaviour Method
    void Update()
    {
        // Refreshed every frame only while the intro has focus.
        if (m_DanceGroupIntro.selected)
        {
            m_WordCount.text = (m_DanceGroupIntro.curCharCount / 2).ToString() + "/" + 100;
        }
    }
	#endregion

	#region Event Method

    private void OnClickCreateBtn()
	{
		// 创建舞团
		if (string.IsNullOrEmpty(m_DanceGroupName.text))
		{
			// 舞团名为空
			string tips = SystemTips.GetTipsContent("DanceGroup_CreateNoName");
			TipsBoxMgr.ShowOKTipsBox(tips);
		}
		else if(ItemExistChecking(m_nDanceGroupCard))
		{
		    m_Control.RequestCreateDanceGroup(m_DanceGroupName.text, m_DanceGroupIntro.text, m_LogoId);
		}
		else
		{
			// The item id is passed as the box's argument and comes back to OnGotoMallCart, which
			// unboxes it as uint.
			TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("DanceGroup_CreateNoItem"), SystemTips.GetTipsContent("All_Buy"), OnGotoMallCart,m_nDanceGroupCard);
			
		}
	}

	private bool ItemExistChecking(uint id)
	{
		bool bExist = false;
		
		PlayerBase player = CommonLogicData.MainPlayer;
		if (player != null)
		{
			PlayerItem item = player.RoleItem;
			if (item != null)
			{
				PrideLor.Client.Network.Item.CItemBase itemBase = item.GetItemByType(id);
				if (itemBase != null)
				{
					bExist = true;
				}
			}
		}
		return bExist;
	}
	
	private void OnGotoMallCart(object idObj)
	{
		uint id = (uint)idObj;
		CartControl.CallMallCart(CartControl.CartType.NEW_DANCER_GROUP, new List<uint>() { id });
	}
    private void OnClickCloseBtn()
    {
        CloseCreateUI();
    }
	#endregion
}
