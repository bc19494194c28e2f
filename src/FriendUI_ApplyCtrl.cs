/*
 * Runs the outgoing friend-application window. Here the player picks a relationship and which side
 * of it each person takes, then sends the request. OnShowWnd stores the FriendUIApplyData, colours
 * the target's name by VIP level, selects the plain Friend relation and has friendApplyRelList
 * rebuild its options; picking an option calls back into SetRelship. SetRelship fills both role
 * labels and role ids, OnChangeRelClickEvent swaps them, and OnClickSubmit sends them with the
 * target's role id. During the add-friend guide step, the window also attaches, detaches or
 * redirects the guide arrow.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using UnityEngine;

public class FriendUI_ApplyCtrl : UIWnd
{
    [SerializeField]
    private UILabel targetName;
    [SerializeField]
    private UILabel relationship;
    [SerializeField]
    private UILabel targetRel;
    [SerializeField]
    private UILabel myRel;
	[SerializeField]
	private FriendUI_ApplyRelList friendApplyRelList;
    
    [SerializeField]
    private Transform m_NewGuideAddFriendDock;

    /// <summary>
    /// Sent as m_callTo. SetRelship stores the first id of each pair here, for example 2 for
    /// BrotherAndBrother or 1 for the default.
    /// </summary>
    private byte m_TargetId;
    /// <summary>
    /// Sent as m_callBy. SetRelship stores the second id of each pair here, for example 3 for
    /// BrotherAndBrother or 1 for the default.
    /// </summary>
    private byte m_MyselfId;
    private FriendUIApplyData m_ApplyData;
	private FriendRelation m_Relationship;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_friend_apply; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            m_ApplyData = (FriendUIApplyData)wndData.ExData;
            
            targetName.text = m_ApplyData.m_strRoleName;
            // Level 0 is used unless the target is VIP with a level above 0.
            ushort vipLevel = 0;
            if (m_ApplyData.m_bIsVIP && m_ApplyData.m_nVIPLevel > 0)
            {
                vipLevel = m_ApplyData.m_nVIPLevel;
            }
            targetName.color = VIPData.GetVIPNameColor(vipLevel);

            // Each opening resets to Friend, which SetRelship handles in its default branch,
            // before the option list is rebuilt for this target's sex.
            SetRelship(FriendRelation.Friend);
			friendApplyRelList.Init();
        }
        // Runs even without ExData, but attaches the arrow only during the add-friend step before
        // that guide quest is finished.
        ShowNewGuideArrow();
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        HideNewGuideArrow();
        base.OnHideWnd();
    }

    #region button functions

    /// <summary>
    /// 取消
    /// </summary>
    private void OnClickCancel()
    {
        UIMgr.HideUI(UIID);
		friendApplyRelList.SetPanelState(false);
        // Cancelling closes the window and the option panel and, during the add-friend step,
        // signals the guide.
        BackToInfoCard();
    }
    
    private void OnClickSubmit()
    {
        // Reads m_ApplyData without a null check, so OnShowWnd must already have run with ExData.
        // The ids sent are those left by SetRelship and any later swaps.
        NetworkMgr.SendMsg(new GameMsg_C2S_FriendApplication()
                               {
                                   m_nRoleID = m_ApplyData.m_nRoleId,
                                   m_callTo = m_TargetId,
                                   m_callBy = m_MyselfId,
                                   m_bInsertMsgBox = m_ApplyData.m_bInsertMsgBox
                               });
        UIMgr.HideUI(UIID);
		friendApplyRelList.SetPanelState(false);

        // Reports the add-friend action to quest listeners; the byte operation value is widened to
        // the uint the broadcast carries.
        Messenger<uint>.Broadcast("QuestFunction", (byte)FuncQuestOperationType.AddFriend);
    }

    #endregion

    /// <summary>
	/// This function is called when changed relationship.
    /// </summary>
    private void OnChangeRelClickEvent()
    {
        // these two relationship can not be switched.
        if (m_Relationship == FriendRelation.BrotherAndSister)
        {
            // For the two brother-sister relations between players of opposite sex, SetRelship
            // already orders the sides by sex, so the swap is refused. Every other case trades
            // both the labels and the ids.
            if (IsGirl2Boy || IsBoy2Girl)
                return;
        }

        // these two relationship can not be switched.
        if (m_Relationship == FriendRelation.SisterAndBrother)
        {
            if (IsGirl2Boy || IsBoy2Girl)
                return;
        }

        string temp1Name = targetRel.text;
        targetRel.text = myRel.text;
        myRel.text = temp1Name;
        
        byte temp1Id = m_TargetId;
        m_TargetId = m_MyselfId;
        m_MyselfId = temp1Id;
    }
    
    /// <summary>
    /// Each case picks two tip texts, two role ids and a title key. The first id goes to m_TargetId
    /// and the second to m_MyselfId; Friend and any unlisted value get 1 for both. This method is
    /// public so FriendUI_ApplyRelItem can apply a picked option.
    /// </summary>
    public void SetRelship(FriendRelation mode)
    {
        m_Relationship = mode;
        string strShowTitle = "FriRelation_Default";
        string strTargetName = string.Empty;
        string strMyselfName = string.Empty;
        byte myRolrType = 0;
        byte tagetType = 0;
        switch (mode)
        {
            case FriendRelation.BrotherAndBrother:
			strTargetName = SystemTips.GetTipsContent("Fri_Brother1");
			strMyselfName = SystemTips.GetTipsContent("Fri_Brother2");
                myRolrType = 2;
                tagetType = 3;
                strShowTitle = "FriRelation_Brother";
                break;
            case FriendRelation.BrotherAndSister:
			strTargetName = SystemTips.GetTipsContent("Fri_Brother1");
			strMyselfName = SystemTips.GetTipsContent("Fri_Sister2");
                myRolrType = 2;
                tagetType = 5;
                // Example: a male player and female target start with ids 2 and 5 and the
                // Fri_Brother1 and Fri_Sister2 texts. After the swap the target label shows the
                // Fri_Sister2 text and the own label the Fri_Brother1 text, with m_TargetId 5 and
                // m_MyselfId 2.
                if (IsBoy2Girl)
                {
                    string tempName = strTargetName;
                    strTargetName = strMyselfName;
                    strMyselfName = tempName;

                    byte tempRole = myRolrType;
                    myRolrType = tagetType;
                    tagetType = tempRole;
                }
                strShowTitle = "FriRelation_BrotherAndSister";
                break;
            case FriendRelation.SisterAndBrother:
			strTargetName = SystemTips.GetTipsContent("Fri_Sister1");
			strMyselfName = SystemTips.GetTipsContent("Fri_Brother2");
                myRolrType = 4;
                tagetType = 3;
                // This mirrors the case above: a female player with a male target exchanges the
                // two texts, leaving m_TargetId 3 and m_MyselfId 4.
                if (IsGirl2Boy)
                {
                    string tempName = strTargetName;
                    strTargetName = strMyselfName;
                    strMyselfName = tempName;

                    byte tempRole = myRolrType;
                    myRolrType = tagetType;
                    tagetType = tempRole;
                }
                strShowTitle = "FriRelation_Siblings";
                break;
            case FriendRelation.SisterAndSister:
			strTargetName = SystemTips.GetTipsContent("Fri_Sister1");
			strMyselfName = SystemTips.GetTipsContent("Fri_Sister2");
                myRolrType = 4;
                tagetType = 5;
                strShowTitle = "FriRelation_Sister";
                break;
            case FriendRelation.Faction:
			strTargetName = SystemTips.GetTipsContent("Fri_Gang1");
			strMyselfName = SystemTips.GetTipsContent("Fri_Gang2");
                myRolrType = 6;
                tagetType = 7;
                strShowTitle = "FriRelation_Gang";
                break;
            case FriendRelation.MasterAndApprentice:
			strTargetName = SystemTips.GetTipsContent("Fri_Teacher1");
			strMyselfName = SystemTips.GetTipsContent("Fri_Teacher2");
                myRolrType = 8;
                tagetType = 9;
                strShowTitle = "FriRelation_Teacher";
                break;
            case FriendRelation.HostAndServant:
			strTargetName = SystemTips.GetTipsContent("Fri_Ds1");
			strMyselfName = SystemTips.GetTipsContent("Fri_Ds2");
                myRolrType = 10;
                tagetType = 11;
                strShowTitle = "FriRelation_Ds";
                break;
            case FriendRelation.LdolAndFans:
			strTargetName = SystemTips.GetTipsContent("Fri_Star1");
			strMyselfName = SystemTips.GetTipsContent("Fri_Star2");
                myRolrType = 12;
                tagetType = 13;
                strShowTitle = "FriRelation_Star";
                break;
            default:
			strTargetName = SystemTips.GetTipsContent("Fri_Default");
			strMyselfName = strTargetName;
                myRolrType = 1;
                tagetType = 1;
                strShowTitle = "FriRelation_Default";
                break;
        }
        targetRel.text = strTargetName;
        myRel.text = strMyselfName;
        m_TargetId = myRolrType;
        m_MyselfId = tagetType;
        relationship.text = SystemTips.GetTipsContent(strShowTitle);
    }

    #region BoyOrGirl

    /// <summary>
    /// True when the target's m_bSex equals Sex_Type.Male; it reads m_ApplyData, which must already
    /// be set. The four pair properties below combine it with the main player's IsBoy.
    /// </summary>
    public bool FriendIsBoy
    {
        get
        {
            return m_ApplyData.m_bSex == (byte)Sex_Type.Male ? true : false;
        }
    }

    public bool IsBothBoy
    {
        get
        {
            return CommonLogicData.MainPlayer.RoleAttr.IsBoy && FriendIsBoy;
        }
    }

    public bool IsBothGirl
    {
        get
        {
            return !CommonLogicData.MainPlayer.RoleAttr.IsBoy && !FriendIsBoy;
        }
    }

    public bool IsBoy2Girl
    {
        get { return CommonLogicData.MainPlayer.RoleAttr.IsBoy && !FriendIsBoy; }
    }

    public bool IsGirl2Boy
    {
        get { return !CommonLogicData.MainPlayer.RoleAttr.IsBoy && FriendIsBoy; }
    }
    #endregion

    /// <summary>
    /// Shows the new guide arrow.
    /// </summary>
    private void ShowNewGuideArrow()
    {
        // The arrow is attached only during the add-friend step while the guide quest state is
        // below GuideFinish.
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideAddFriend &&
           NewGuideData.m_GuideQuestState < (byte)GuideQuestState.GuideFinish)
        {
            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideAddFriendDock, GuideArrowDir.Down);
        }
    }

    /// <summary>
    /// Hides the new guide arrow.
    /// </summary>
    private void HideNewGuideArrow()
    {
        // Hiding checks only the step, so any hide during the add-friend step detaches the arrow.
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideAddFriend)
        {
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }
    }

    /// <summary>
    /// Backs to info card.
    /// </summary>
    private void BackToInfoCard()
    {
        // The broadcast is sent only during the add-friend step and carries no arguments.
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideAddFriend)
        {
            PrideLor.Client.Common.Messengers.Messenger.Broadcast("NewGuide_ShowGuideArrow_BackToInfoCard");
        }
    }
}
