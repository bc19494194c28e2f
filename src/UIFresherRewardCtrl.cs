/*
 * Hosts the fresher reward list. Each show rebuilds the list through FresherRewardItemList, sets
 * the intro text and marks the window ready. Claims are sent by FresherRewardItem, and this window
 * handles the replies registered in Start. Success refreshes the list, opens the reward window for
 * the matching entry and may move the guide arrow to the close button; failure shows the error
 * tip; the all-sign reward message closes the window. Items borrow MainCamera for blocking guide
 * arrows.
 */
using System.Collections.Generic;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network.Activity;
using UnityEngine;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network;

public class UIFresherRewardCtrl : UIWnd
{
    [SerializeField]
    private FresherRewardItemList m_ItemList = null;

    [SerializeField]
    private UILabel m_LabelIntro = null;

    [SerializeField]
    private Transform m_NewGuideCloseDock = null;

    [SerializeField]
    private Transform m_NewGuideCloseDockTL = null;

    [SerializeField]
    private Transform m_NewGuideCloseDockBR = null;

    [SerializeField]
    private Camera m_MainCamera = null;

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_fresherreward;
        }
    }

    public Camera MainCamera
    {
        get
        {
            return m_MainCamera;
        }
    }

    public override void OnShowWnd (WndData wndData)
    {
        InitItemList ();
    }

    private void InitItemList()
    {
        // This window is passed so that items receive it as their controller through the grid's
        // attach data; ReadyShow is set even when the activity data is null and the list has only
        // logged.
        m_ItemList.InitItemList(this);
        if (AllActivityData.m_FresherRewardDataInfo != null)
        {
            m_LabelIntro.text = AllActivityData.m_FresherRewardDataInfo.m_strContent;
        }
        ReadyShow = true;
    }

    public override void OnHideWnd ()
    {
        base.OnHideWnd ();
    }
    

    private void Start ()
    {
        NetObserver.AddNetMsgProcessor (GameMsgType.MSG_S2C_GetFresherRewardSuc, OnGetRewardSuc);
        NetObserver.AddNetMsgProcessor (GameMsgType.MSG_S2C_GetFresherRewardFail, OnGetRewardFail);
        NetObserver.AddNetMsgProcessor (GameMsgType.MSG_S2C_GetFresherAllSignReward, OnFresherAllSignReward);
    }

    private void OnGetRewardSuc (GameMsgBase msg)
    {
		// The list is refreshed first so the claimed cell shows its new state.
		m_ItemList.RefreshList ();
        GameMsg_S2C_GetFresherRewardSuc data = msg as GameMsg_S2C_GetFresherRewardSuc;
        if ( data != null)
        {
			List<FresherRewardInfo> rList = AllActivityData.m_FresherRewardDataInfo.GetFresherReward();
            // The all-sign entry is appended so that a reply for it also finds its rewards; the
            // first entry whose ID matches opens the reward window with type 2.
            rList.Add(AllActivityData.m_FresherRewardDataInfo.GetAllSignReward());
            for (int i = 0; i < rList.Count; ++ i)
            {
                FresherRewardInfo rewardInfo = rList[i];
                if (rewardInfo != null && rewardInfo.m_nID == data.m_nID)
                {
                    string rTitileStr = SystemTips.GetTipsContent("VipReward_Type_2");
                    string rContentStr = SystemTips.GetTipsContent("RewardWithVip_Content");
                    byte type = 2;
                    RewardWithVipWndParam rParam = new RewardWithVipWndParam(rTitileStr, rContentStr, type);
                    rParam.SetReward(rewardInfo.m_ListReward);
                    UIMgr.ShowUISync(UIFlag.ui_rewardwithvip, rParam);
                    break;
                }
            }
        }
        // After a claim during the guide step, the arrow can move from the day cell to the close
        // button.
        ShowNewGuideArrow();
        Messenger<uint>.Broadcast ("QuestFunction", 19u);
    }

    private void OnGetRewardFail (GameMsgBase msg)
    {
        GameMsg_S2C_GetFresherRewardFail info = msg as GameMsg_S2C_GetFresherRewardFail;
        if (info != null)
        {
            TipsBoxMgr.ShowOKTipsBox (SystemTips.GetTipsContent (info.m_strError), null);
        }
    }

    private void OnClickReturn()
    {
        // The guide is told the window is closing before it is hidden; the all-sign reply path
        // closes without this broadcast.
        Messenger.Broadcast("NewGuide_FresherRewardClose");
        HideUI();
    }

    private void OnFresherAllSignReward (GameMsgBase msg)
    {
        HideUI ();
    }

    private void HideUI()
    {
        UIMgr.CloseUI (this);
    }

    private void ShowNewGuideArrow()
    {
        // Unlike the item's arrow, this one appears once the current day is already Received;
        // blocking guides also get the camera and the two corner docks.
        if (NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideGetWelfare && NewGuideData.m_GuideQuestState < 4)
        {
            FresherRewardState state = AllActivityData.m_FresherRewardDataInfo.GetStateById(AllActivityData.m_FresherRewardDataInfo.m_CurrentDay);
            if (state == FresherRewardState.Received)
            {
                if (NewGuideData.m_GuideBlocking)
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock, GuideArrowDir.DIR_UP, m_MainCamera, m_NewGuideCloseDockTL, m_NewGuideCloseDockBR);
                }
                else
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock, GuideArrowDir.DIR_UP);
                }
            }
        }
    }
}
