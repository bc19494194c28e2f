/*
 * Shows a popup menu of actions for one selected friend entry in an NGUI list, and runs the chosen
 * action. SetOptions picks the option buttons from m_CurSelFriendType, and Show turns on only
 * those buttons. It then sizes the background to fit them and moves the menu up or down so it
 * stays inside the list area. Each On...ClickEvent handler checks m_CurSelFriend, closes the menu
 * and sends the matching request or opens the matching window. Callers must set m_CurSelFriend and
 * m_CurSelFriendType before SetOptions, because the chosen options and the Follow button state
 * both read them.
 */
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network;

// NGUI code

public class FriendUI_OptionList : MonoBehaviour {
	/// <summary>
	/// Set to reposition after buttons are turned on or off, so the visible options close up with
	/// no gaps.
	/// </summary>
	[SerializeField] private UIGrid grid;
	[SerializeField] public GameObject OptionScan;
	[SerializeField] public GameObject OptionAdd;
	[SerializeField] public GameObject OptionForbid;
	[SerializeField] public GameObject OptionPrivate;
	[SerializeField] public GameObject OptionDelete;
	[SerializeField] public GameObject OptionReworkNotes;
	[SerializeField]private UIImageButton OptionFollow;
	[SerializeField]
	private UIFlag whereComeFrom;
	[SerializeField]private GameObject friendItemListObj;
	
	[SerializeField]private GameObject rootGameObject;
	[SerializeField]private Transform m_TopLeftTran;
	[SerializeField]private Transform m_BottonRightTran;
	[SerializeField]private Transform m_BackgroundTran;
	[SerializeField]private Transform m_OptionParentTran;
	[SerializeField]private Camera m_FriendListCamera;
	[SerializeField]private FriendUI_Notes friendUI_reworkNotes;
	[HideInInspector]
	public FriendInfo m_CurSelFriend;
	[HideInInspector]
	public FriendType m_CurSelFriendType = FriendType.BlackList;
	/// <summary>
	/// Background height is 32 plus 52 per option, so three options give 188. That height is
	/// measured in screen pixels as the gap between the target's screen point and the point that
	/// far above it in the parent's space.
	/// </summary>
	public void Show(OptionType[] optionTypes,Transform targetTran)
	{
		Show(optionTypes);
		
		Vector3 scaleNow = m_BackgroundTran.localScale;
		scaleNow.y = 32 + optionTypes.Length * 52;
		m_BackgroundTran.localScale = scaleNow;
		Vector3 topLeft = m_FriendListCamera.WorldToScreenPoint(m_TopLeftTran.position);
		Vector3 bottonRight = m_FriendListCamera.WorldToScreenPoint(m_BottonRightTran.position);
		Vector3 summonerBtnPos = targetTran.localPosition;
		summonerBtnPos.y = summonerBtnPos.y + scaleNow.y;
		
		Vector3 summonerBtnWorldPos = targetTran.parent.TransformPoint(summonerBtnPos);
		summonerBtnWorldPos.z = 0;
		Vector3 tempVec33 = targetTran.position;
		tempVec33.z = 0;
		
		Vector3 one = m_FriendListCamera.WorldToScreenPoint(tempVec33);
		Vector3 two = m_FriendListCamera.WorldToScreenPoint(summonerBtnWorldPos);
		
		Vector3 goalPosition = two - one;
		// If the menu is taller than the area between the corner markers, it is centred on that
		// area. If its top is above the area, it is pinned to the top. If its bottom falls below
		// the area, it is raised: with top 700, bottom 100, height 188 and anchor 200, the bottom
		// would be 12, so the anchor becomes 288.
		if((topLeft.y - bottonRight.y) < goalPosition.y)
		{
			one.y = (topLeft.y + bottonRight.y + goalPosition.y) / 2;
		}
		else if(one.y > topLeft.y )
		{
			one.y = topLeft.y;
		}
		else if((one.y - goalPosition.y) < (bottonRight.y))
		{
			one.y = (bottonRight.y + goalPosition.y);
		}
		// Only y is copied, so the menu keeps its x and z. ScreenToWorldPoint reuses the depth z
		// from the earlier WorldToScreenPoint.
		Vector3 tempVec3 = m_FriendListCamera.ScreenToWorldPoint(one);
		Vector3 realPosition = m_OptionParentTran.position;
		realPosition.y = tempVec3.y;
		
		m_OptionParentTran.position = realPosition;
	}
	public void Show(OptionType[] optionTypes){
		// Hiding everything first stops buttons from a previous call staying visible.
		HideAll();
		int iLen = optionTypes.Length;
		for(int i=0;i<iLen;i++)
		{
			GameObject objTemp = GetObject(optionTypes[i]);
			// Null comes back for unassigned buttons or types with no case, and these are skipped.
			if(objTemp != null)
			{
				objTemp.SetActive(true);
			}
		}
		grid.repositionNow = true;
		gameObject.SetActive(true);
	}
	public void HideObject()
	{
		gameObject.SetActive(false);
	}
	/// <summary>
	/// Asking for Follow also refreshes that button's enabled state as a side effect.
	/// </summary>
	GameObject GetObject(OptionType optionType)
	{
		GameObject objTemp = null;
		switch(optionType)
		{
			case OptionType.Add:
				objTemp = OptionAdd;
				break;
			case OptionType.Scan:
				objTemp = OptionScan;
				break;
			case OptionType.Forbid:
				objTemp = OptionForbid;
				break;
			case OptionType.Private:
				objTemp = OptionPrivate;
				break;
			case OptionType.Delete:
				objTemp = OptionDelete;
				break;
			case OptionType.ReworkNotes:
				objTemp = OptionReworkNotes;
				break;
			case OptionType.Follow:
				if(OptionFollow != null)
				{
					objTemp = OptionFollow.gameObject;
				}
				RefreshFollowBtn();
				break;
		}
		return objTemp;
	}
	void HideAll()
	{
		// Each button is checked for null so an unassigned one does not throw.
		if(OptionAdd != null)
		{
			OptionAdd.SetActive(false);
		}
		if(OptionForbid != null)
		{
			OptionForbid.SetActive(false);
		}
		if(OptionPrivate != null)
		{
			OptionPrivate.SetActive(false);
		}
		if(OptionScan != null)
		{
			OptionScan.SetActive(false);
		}
		if(OptionDelete != null)
		{
			OptionDelete.SetActive(false);
		}
		if(OptionReworkNotes != null)
		{
			OptionReworkNotes.SetActive(false);
		}
		if(OptionFollow != null)
		{
			OptionFollow.gameObject.SetActive(false);
		}
	}

	void OnScanClickEvent()
	{
		if(m_CurSelFriend == null)
		{
			Debug.LogError("Current selected SelectedItem is null.");
			return;
		}
		HideObject();
		MainLogic.RequestViewInfocard(m_CurSelFriend.m_nRoleID);
	}
	
	void OnAddClickEvent()
	{
		if(m_CurSelFriend == null)
		{
			Debug.LogError("Current selected SelectedItem is null.");
			return;
		}
		HideObject();
		MainLogic.RequestAddFriend(m_CurSelFriend);
	}
	
	void OnDeleteClickEvent()
	{
		if(m_CurSelFriend == null)
		{
			Debug.LogError("Current selected SelectedItem is null.");
			return;
		}
		HideObject();
		// FriendList removal goes through FriendData, and BlackList sends a remove message
		// directly. Any other type sends no request and only reloads the list.
		switch(m_CurSelFriendType)
		{
			case FriendType.FriendList:
				FriendData.RequestRemoveFriend(m_CurSelFriend.m_nRoleID);
				break;
			case FriendType.BlackList:
				GameMsg_C2S_RemoveBlackList msg = new GameMsg_C2S_RemoveBlackList();
				msg.m_nRoleId = m_CurSelFriend.m_nRoleID;
				NetworkMgr.SendMsg(msg);
				break;
		}
		// The list is reloaded right after the request is sent, without waiting for a reply.
		// DontRequireReceiver keeps a missing handler from raising an error.
		friendItemListObj.SendMessage("InitList",m_CurSelFriendType,SendMessageOptions.DontRequireReceiver);
	}
	
	void OnForbidClickEvent()
	{
		if(m_CurSelFriend == null)
		{
			Debug.LogError("Current selected SelectedItem is null.");
			return;
		}
		HideObject();
		MainLogic.RequestForbidFriend(m_CurSelFriend);
	}
	
	void OnPrivateClickEvent()
	{
		if(m_CurSelFriend == null)
		{
			Debug.LogError("Current selected SelectedItem is null.");
			return;
		}
		HideObject();
		// When opened from the chat window, this fills the existing chat input with a private
		// target. Otherwise it opens the chat window on the private channel.
		switch (whereComeFrom)
		{
		case UIFlag.ui_chat:
			ChatWndParam param1 = new ChatWndParam();
			param1.m_Name = FriendData.GetFriendDisplayName(m_CurSelFriend);
			param1.m_RoleId = m_CurSelFriend.m_nRoleID;
			param1.m_Channel = ChatChannel.Private;
			rootGameObject.SendMessage("SetInputText", param1, SendMessageOptions.DontRequireReceiver);
			break;
		default:
			ChatWndParam param = new ChatWndParam();
			param.m_RoleId = m_CurSelFriend.m_nRoleID;
			param.m_Name = FriendData.GetFriendDisplayName(m_CurSelFriend);
			param.m_Channel = ChatChannel.Private;
			UIMgr.ShowUISync(UIFlag.ui_chat, param);
			break;
		}
	}
	
	void OnReworkNotesClickEvent()
	{
		if(m_CurSelFriend == null)
		{
			Debug.LogError("Current selected SelectedItem is null.");
			return;
		}
		HideObject();
		// The notes editor starts out holding the friend's current note.
		friendUI_reworkNotes.setInputDefaltText(m_CurSelFriend.m_strNotes);
		friendUI_reworkNotes.setActiveTrue();
	}

	void OnFollowClickEvent()
	{
		if(m_CurSelFriend == null)
		{
			Debug.LogError("Current selected SelectedItem is null.");
			return;
		}
		// The menu stays open here; it closes only when the tips box calls OnFollow.
		TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Fri_Follow_Confirm"), OnFollow, null);
	}

	void OnFollow()
	{
		HideObject();
		// The selection is checked again because it can change while the confirm box is open.
		if(m_CurSelFriend != null)
		{
			FriendData.SendFriendFollowTryEnterRoomMsg(m_CurSelFriend.m_nRoleID);
		}
		else
		{
			Debug.LogError("FriendUI_OptionList.OnFollow m_CurSelFriend can not be null");
		}
	}

	/// <summary>
	/// Only FriendList offers Follow and Notes. A type with no case shows nothing and leaves the
	/// menu where it is.
	/// </summary>
	public void SetOptions(Transform targetTran){
		switch(m_CurSelFriendType)
		{
			case FriendType.FriendList:
				Show(new OptionType[]{OptionType.Scan,OptionType.Private,OptionType.Forbid,OptionType.Delete, OptionType.ReworkNotes,OptionType.Follow },targetTran);
				break;
			case FriendType.PlayerMate:
				Show(new OptionType[]{OptionType.Scan,OptionType.Private,OptionType.Add },targetTran);
				break;
			case FriendType.ChatFriend:
				Show(new OptionType[]{OptionType.Scan,OptionType.Private,OptionType.Add },targetTran);
				break;
			case FriendType.BlackList:
				Show(new OptionType[]{OptionType.Add,OptionType.Delete},targetTran);
				
				break;
			case FriendType.FindPlayer:
				Show(new OptionType[]{OptionType.Scan,OptionType.Add,OptionType.Forbid},targetTran);
				break;
			case FriendType.NearPlayerList:
				Show(new OptionType[]{OptionType.Scan,OptionType.Private,OptionType.Add },targetTran);
				break;
		}
	}

	/// <summary>
	/// Closes the menu with no action.
	/// </summary>
	void OnBlockClickEvent()
	{
		HideObject();
	}

	void RefreshFollowBtn()
	{	
		if(OptionFollow != null)
		{
			if(m_CurSelFriend != null)
			{
				if(CommonLogicData.MainPlayer != null && CommonLogicData.MainPlayer.RoleAttr != null)
				{
					// Follow is allowed only when the friend is on the player's current line and
					// in one of these four room types. Otherwise the button stays visible but
					// disabled.
					bool bCanFollow = m_CurSelFriend.Line == CommonLogicData.MainPlayer.RoleAttr.CurLineID &&
						(m_CurSelFriend.m_nRoomType == CreateRoomType.Normal || m_CurSelFriend.m_nRoomType == CreateRoomType.WeddingRoom
							|| m_CurSelFriend.m_nRoomType == CreateRoomType.Lantern || m_CurSelFriend.m_nRoomType == CreateRoomType.AmuseRoom);
					
					OptionFollow.isEnabled = bCanFollow;
				}
				else
				{
					// The button keeps its previous enabled state when player data is missing.
					Debug.LogError("FriendUI_OptionList.InitFollowBtn CommonLogicData.MainPlayer.RoleAttr can not be null");
				}
			}
			else
			{
				Debug.LogError("FriendUI_OptionList.InitFollowBtn m_CurSelFriend can not be null");
			}
		}
	}
}
