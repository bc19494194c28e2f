/*
 * Builds and places a per-player action menu in the amusement room. ShowOptionList stores the
 * chosen player, and SetOptions picks which actions apply. Show then turns on just those buttons
 * and stretches the background, and SetOptionPosition moves the menu beside the target, lifting it
 * if its lower edge would fall below a bottom-right anchor. Each button handler acts on the stored
 * player through MainLogic, the UI manager or the owning AmusementUI_Control. It then closes the
 * menu through HideObject, which also tells the control to release the selected guest item.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.SystemSetting;

public class AmusementUI_OptionList : MonoBehaviour {
    [SerializeField] AmusementUI_Control m_Control;
    [SerializeField] UIGrid grid;
    [SerializeField] UIImageButton m_ViewCardBtn;		//查看
	[SerializeField] UIImageButton m_AddFriendBtn;		//加好友
	[SerializeField] UIImageButton m_AddCoupleBtn;		//加情侣
	[SerializeField] UIImageButton m_AddBlackBtn;		//黑名单
	[SerializeField] UIImageButton m_ChatBtn;			//私聊
	[SerializeField] UIImageButton m_SetHostBtn;		//转让
	[SerializeField] UIImageButton m_KickBtn;			//踢除
    [SerializeField] UIImageButton m_AddToDanceGroupBtn;    //邀请加入公会
    [SerializeField] Transform m_BottonRightTran;
    [SerializeField] Transform m_BackgroundTran;
    [SerializeField] Transform m_OptionParentTran;

    [SerializeField] Camera m_Camera;

    [SerializeField] Vector3 m_v3Offset = Vector3.zero;

	/// <summary>
	/// The player the menu was last opened for. Every click handler reads its role id and name, so
	/// ShowOptionList must set it before any button can be clicked.
	/// </summary>
	AmusementPlayer m_PlayerInfo;
	
	/// <summary>
	/// A null player leaves the menu as it was. Options are set before the position because
	/// SetOptionPosition reads the background height that Show writes.
	/// </summary>
	public void ShowOptionList(Transform targetTran, AmusementPlayer player){
		if (player != null){
			m_PlayerInfo = player;
			SetOptions();
			SetOptionPosition(targetTran);
		}
	}

	public void HideObject(){
		gameObject.SetActive(false);
		m_Control.ReleaseSelectGuestItem();
	}

	void SetOptions(){
        bool isShowGender = true;
        // isShowGender is false only when the Homosexual function switch is off and both players
        // have the same sex. It decides nothing but whether AddCouple is offered.
        if (!SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Homosexual) 
            && AmusementData.m_MeInfo.m_RoleSex == m_PlayerInfo.m_RoleSex)
        {
            isShowGender = false;
        }

        bool showAddDanceGroup = ShouldShowAddToDanceGroupBtn();

		List<AmusementOption> optionList = new List<AmusementOption>();
		// The host gets ViewCard, AddFriend, AddBlack, Chat and Kick. It also gets AddCouple when
		// allowed, AddToDanceGroup when ShouldShowAddToDanceGroupBtn agrees, and SetHost only
		// while m_ClothEffectTransformID is 0. The two gender branches differ only by AddCouple.
		if (AmusementData.m_IsHost)
        {
			optionList.Add(AmusementOption.ViewCard);
			optionList.Add(AmusementOption.AddFriend);
            optionList.Add(AmusementOption.AddBlack);
			optionList.Add(AmusementOption.Chat);
			optionList.Add(AmusementOption.Kick);

            if (isShowGender)
            {
			    optionList.Add(AmusementOption.AddCouple);
                if (showAddDanceGroup)
                {
                    optionList.Add(AmusementOption.AddToDanceGroup);
                }
                if(AmusementData.m_ClothEffectTransformID == 0)
                    optionList.Add(AmusementOption.SetHost);
            }
            else
            {
                if (showAddDanceGroup)
                {
                    optionList.Add(AmusementOption.AddToDanceGroup);
                }
                if(AmusementData.m_ClothEffectTransformID == 0)
			        optionList.Add(AmusementOption.SetHost);
            }
		}
        else
        {
            optionList.Add(AmusementOption.ViewCard);
            optionList.Add(AmusementOption.AddFriend);

            if (isShowGender)
                optionList.Add(AmusementOption.AddCouple);

            optionList.Add(AmusementOption.AddBlack);
            optionList.Add(AmusementOption.Chat);

            if(showAddDanceGroup)
                optionList.Add(AmusementOption.AddToDanceGroup);
        }

		// In catwalk mode the guild invite, host transfer and kick options are removed after the
		// lists are built, whichever branch added them.
		if(m_Control.IsCatWalk){
			if(optionList.Contains(AmusementOption.AddToDanceGroup)){
				optionList.Remove(AmusementOption.AddToDanceGroup);
			}
			if(optionList.Contains(AmusementOption.SetHost)){
				optionList.Remove(AmusementOption.SetHost);
			}
			if(optionList.Contains(AmusementOption.Kick)){
				optionList.Remove(AmusementOption.Kick);
			}
		}

		Show(optionList.ToArray());
	}

	/// <summary>
	/// The array only decides which buttons are active. Its order is not passed on; the grid is
	/// flagged to reposition whatever is active.
	/// </summary>
	void Show(AmusementOption[] options){

		HideAllBtn();

		int option_length = options.Length;
		for (int i = 0; i < option_length; i++){
			GameObject showObj = GetObject(options[i]);
			if (showObj != null){
				showObj.SetActive(true);
			}
		}
		
		grid.repositionNow = true;
		gameObject.SetActive(true);
		
		//调整背景大小
		Vector3 scale = m_BackgroundTran.localScale;
		// The background height is 54 per option plus 24. For example, five options give 5 * 54 +
		// 24 = 294, and SetOptionPosition uses this value as the menu height.
		scale.y = options.Length * 54 + 24;
		
		m_BackgroundTran.localScale = scale;
	}
	
	void HideAllBtn(){
		m_ViewCardBtn.gameObject.SetActive(false);
		m_AddFriendBtn.gameObject.SetActive(false);
		m_AddCoupleBtn.gameObject.SetActive(false);
		m_AddBlackBtn.gameObject.SetActive(false);
		m_ChatBtn.gameObject.SetActive(false);
		m_SetHostBtn.gameObject.SetActive(false);
		m_KickBtn.gameObject.SetActive(false);
        m_AddToDanceGroupBtn.gameObject.SetActive(false);
	}

	/// <summary>
	/// An option with no case here returns null, which Show skips.
	/// </summary>
	GameObject GetObject(AmusementOption option){
		GameObject OptionObject = null;
		switch (option){
		case AmusementOption.ViewCard:
			OptionObject = m_ViewCardBtn.gameObject;
			break;
		case AmusementOption.AddFriend:
			OptionObject = m_AddFriendBtn.gameObject;
			break;
		case AmusementOption.AddCouple:
			OptionObject = m_AddCoupleBtn.gameObject;
			break;
		case AmusementOption.AddBlack:
			OptionObject = m_AddBlackBtn.gameObject;
			break;
		case AmusementOption.Chat:
			OptionObject = m_ChatBtn.gameObject;
			break;
		case AmusementOption.SetHost:
			OptionObject = m_SetHostBtn.gameObject;
			break;
		case AmusementOption.Kick:
			OptionObject = m_KickBtn.gameObject;
			break;
		case AmusementOption.AddToDanceGroup:
			OptionObject = m_AddToDanceGroupBtn.gameObject;
			break;
		}
		
		return OptionObject;
	}
	
	/// <summary>
	/// The parent of m_OptionParentTran first moves to the target's world x plus m_v3Offset.x and
	/// the target's world y, keeping its own z.
	/// </summary>
	void SetOptionPosition(Transform targetTran){
        Vector3 backgroundScale = m_BackgroundTran.localScale;

        m_OptionParentTran.parent.transform.position = new Vector3(
                    targetTran.transform.position.x + m_v3Offset.x,
                    targetTran.transform.position.y, 
                    m_OptionParentTran.parent.position.z);

		// The menu's top point takes the target's local y. The point one background height below
		// it is projected to screen space and compared with the screen position of
		// m_BottonRightTran.
		Vector3 worldPos = m_OptionParentTran.localPosition;
		worldPos.y = targetTran.localPosition.y;
		
        Vector3 v3LocaPos = worldPos;

		Vector3 v3WorldPos = m_OptionParentTran.parent.TransformPoint(v3LocaPos);
		Vector3 v3ScreenPos = m_Camera.WorldToScreenPoint(v3WorldPos);
		
		Vector3 v3ScreenLocaPosEdit = v3LocaPos -
			new Vector3(0, backgroundScale.y, 0);
		Vector3 v3WorldPosEdit = m_OptionParentTran.parent.TransformPoint(v3ScreenLocaPosEdit);
		Vector3 v3ScreenPosEdit = m_Camera.WorldToScreenPoint(v3WorldPosEdit);
		Vector3 v3ScreenBtRPos = m_Camera.WorldToScreenPoint(m_BottonRightTran.position);
		
		// When the lower edge sits lower on screen than the anchor, the top point is shifted by
		// the lower edge's screen y and converted back into the parent's local space. For example,
		// an edge at screen y -50 lifts the menu by 50 pixels.
		if(v3ScreenPosEdit.y < v3ScreenBtRPos.y){
			v3ScreenPos -= new Vector3(0, v3ScreenPosEdit.y, 0);
			
			v3WorldPos = m_Camera.ScreenToWorldPoint(v3ScreenPos);
			v3LocaPos = m_OptionParentTran.parent.InverseTransformPoint(v3WorldPos);
		}
		
		//---------------------调整最后点的位置
        Vector3 modifyPos = m_OptionParentTran.localPosition;
        modifyPos.y = v3LocaPos.y;
        // Only y changes; the menu keeps its current local x and z.
        m_OptionParentTran.localPosition = modifyPos;
		
		Vector3 parentPos = targetTran.position;
		parentPos.z = 0;
	}
	
	void OnClickViewCardBtn(){
		//to view guest card;

		MainLogic.RequestViewInfocard(m_PlayerInfo.m_RoleId);
		
		HideObject();
	}
	
	/// <summary>
	/// The friend request carries id, name and sex, while the blacklist request sends only id and
	/// name.
	/// </summary>
	void OnClickAddFriendBtn(){
		MainLogic.RequestAddFriend(new FriendInfo(){m_nRoleID = m_PlayerInfo.m_RoleId, 
													m_strRoleName = m_PlayerInfo.m_RoleName, 
													m_nSex = m_PlayerInfo.m_RoleSex});
		HideObject();
	}

	/// <summary>
	/// No couple request is sent from here; the apply window opens with the player's id and name.
	/// </summary>
	void OnClickAddCoupleBtn(){
        CoupleApplyData data = new CoupleApplyData();
        data.m_RoleId = m_PlayerInfo.m_RoleId;
        data.m_RoleName = m_PlayerInfo.m_RoleName;

        UIMgr.ShowUISync(UIFlag.ui_couple_apply, data);
		HideObject();
	}

	void OnClickAddBlackBtn(){
		MainLogic.RequestForbidFriend(new FriendInfo(){m_nRoleID = m_PlayerInfo.m_RoleId, 
													m_strRoleName = m_PlayerInfo.m_RoleName});
		HideObject();
	}
	
	void OnClickChatBtn(){
		ChatWndParam param = new ChatWndParam();
		param.m_RoleId = m_PlayerInfo.m_RoleId;
		param.m_Name = m_PlayerInfo.m_RoleName;
		param.m_Channel = ChatChannel.Private;
		
		UIMgr.ShowUISync(UIFlag.ui_chat, param);
		HideObject();
	}
	
	/// <summary>
	/// Host transfer, kick and guild invite all go through m_Control with only the role id.
	/// </summary>
	void OnClickSetHostBtn(){
		
		m_Control.RequestSetHost(m_PlayerInfo.m_RoleId);
		HideObject();
	}
	
	void OnClickKickBtn(){
		
		m_Control.RequestKickPlayer(m_PlayerInfo.m_RoleId);
		HideObject();
	}

    void OnClickAddToDanceGroupBtn()
    {
        m_Control.RequestAddToDanceGroup(m_PlayerInfo.m_RoleId);
        HideObject();
    }
    /// <summary>
    /// 添加到公会的条件是 1.有权限  2.已经加载过自己的数据
    /// </summary>
    bool ShouldShowAddToDanceGroupBtn()
    {
        return MyDanceGroupData.HasPower(AuthorityType.Auth_Application)
            && (MyDanceGroupData.LoadOverMyDanceInfo > 0);
    }
}
