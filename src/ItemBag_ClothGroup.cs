//----------------------------------------------
// Cloth Group on ItemBag
//----------------------------------------------
using UnityEngine;

using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;

public class ItemBag_ClothGroup : MonoBehaviour
{

#region Fields & Properties


	/// <summary>
	/// FSM that receives the "OnClick" event once a group selection is done or the chosen group is
	/// already current.
	/// </summary>
	[SerializeField] PlayMakerFSM			m_FSM;
	[SerializeField] ItemBagControl			m_ItemBagControl;
	[SerializeField] ItemBag_ClothGroupList	m_ClothGroupList;
	[SerializeField] UILabel				m_CurrentGroupID;
	
#endregion

    /// <summary>
    /// Shows the current group id kept in ClothGroupData.
    /// </summary>
    public void InitCurrentGroup()
    {
		m_CurrentGroupID.text = ClothGroupData.m_nCurrentGroupID.ToString();		
    }

    void OnClickSaveClothGroupBtn()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        // Without a main player nothing is saved and an error is logged.
        if(player == null)
        {
            Debug.LogError("ItemBag_ClothGroup OnClickSaveClothGroupBtn, PlayerBase can not be null.");
            return;
        }
		
		// A player with a nonzero TransformID cannot change cloth groups, so saving stops with a
		// tip.
		if(player.RoleAttr != null && player.RoleAttr.TransformID != 0)
		{
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent ("Transform_CannotCloth"));
			return;
		}
		
		// In the catwalk backstage lock stage a tip is shown without returning, so the save below
		// still runs.
		if (CatWalkData.TimeStage == CatWalkTimeStage.BackstageLock)
		{
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("CatWalkBackStageLock_BagTips"));
		}

        Dictionary<ItemCloth_Type, CEquipItem> fittingCloths = m_ItemBagControl.Fitting.FittingCloths;
        List<ClothGroupItemInfo> clothItemList = new List<ClothGroupItemInfo>();
        // Each fitting slot that holds a cloth becomes one entry of slot type, as a byte, and item
        // type; empty slots are skipped.
        foreach(KeyValuePair<ItemCloth_Type, CEquipItem> item in fittingCloths)
        {
            if(item.Value != null)
            {
                ClothGroupItemInfo clothitem = new ClothGroupItemInfo();
                clothitem.m_nType = (byte)item.Key;
                clothitem.m_nItemID = item.Value.ItemInfo.m_nType;
                clothItemList.Add(clothitem);
            }
        }
        // The entries are saved into the group that is current at this moment.
        NetworkMgr.SendMsg(new GameMsg_C2S_UpdateClothGroup
        {
            m_nUpdateGroup = ClothGroupData.m_nCurrentGroupID,
            m_listClothItem = clothItemList
        });
		
        // Reports the matching-equipment quest function; no listener is required.
        Messenger<uint>.Broadcast("QuestFunction", (uint)(QuestFunctionID.FUNID_MatchingEquipment),MessengerMode.DONT_REQUIRE_LISTENER);
    }
    void OnClickClothGroupBtn()
    {
        m_ClothGroupList.InitClothGroupList();
    }
	/// <summary>
	/// Runs on the "ClothGroup_SelectGroup" message: it reloads the fitting cloth through a
	/// coroutine on MainCoroutine, updates the id label and fires the FSM event.
	/// </summary>
	public void SelectClothGroup()
	{
		MainCoroutine.mainCoroutine.StartCoroutine(m_ItemBagControl.Fitting.RefreshCloth());
		m_CurrentGroupID.text = ClothGroupData.m_nCurrentGroupID.ToString();
		m_FSM.SendEvent ("OnClick");
	}
	public void RefreshClothGroupList()
	{
		m_ClothGroupList.RefreshClothGroupList();
	}
    public void SelectClothGroup(byte groupid)
    {
		PlayerBase player = CommonLogicData.MainPlayer;
		if(player != null && player.RoleAttr != null && player.RoleAttr.TransformID != 0)
		{
			TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent ("Transform_CannotCloth"));
			return;
		}
        // Only a different group is requested from the server, which then waits for the select
        // result; picking the current group just fires the FSM event.
        if(groupid != ClothGroupData.m_nCurrentGroupID)
        {
            NetworkMgr.SendMsg(new GameMsg_C2S_SelectClothGroup
            {
                m_nSelectGroup = groupid
            });
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SelectClothGroupResult);
        }
        else
        {
            m_FSM.SendEvent("OnClick");
        }
    }
    public void UpdateClothGroupName(byte groupid, string groupname)
    {
        NetworkMgr.SendMsg(new GameMsg_C2S_UpdateClothGroupName{
            m_nUpdateGroup = groupid,
            m_strNewName = groupname
        });
    }
	
	void OnEnable()
	{
		// The listeners exist only while this object is enabled; OnDisable removes the same pair.
		Messenger.AddListener("ClothGroup_SelectGroup", SelectClothGroup);
		Messenger.AddListener("ClothGroup_ChangeGroupName", RefreshClothGroupList);
	}

	void OnDisable()
	{
		Messenger.RemoveListener("ClothGroup_SelectGroup", SelectClothGroup);
		Messenger.RemoveListener("ClothGroup_ChangeGroupName", RefreshClothGroupList);
	}
}
