/*
 * Renders one day's entry in the fresher reward scroll list. The drag grid's cell callbacks hand
 * it a FresherRewardInfo, and SetItem expands that into pooled goods icons: one per reward item,
 * plus one per group that has money. RefreshItemState then maps the entry's ID and state onto the
 * day label, the status label and the claim button. Clicking the button either sends the claim at
 * once or, for a repeat claim, first checks the player's money and asks for confirmation.
 * m_RewardCtrl, needed for blocking guide arrows, is set in OnCellCreate or SetRewardCtrl.
 */
using System.Collections.Generic;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Network.Activity;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Tips;

public class FresherRewardItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_LabelDay = null;

    [SerializeField]
    private UILabel m_LabelGetReward = null;

    [SerializeField]
    private UIImageButton m_ImageBtnGetReward = null;

    [SerializeField]
    private UILabel m_LabelBtn = null;

    [SerializeField]
    private UISimpleGrid m_SimpleGrid = null;

    [SerializeField]
    private GameObject m_GoodsItemPrefab = null;

    [SerializeField]
    private Transform m_NewGuideDock = null;

    [SerializeField]
    private Transform m_NewGuideDockTL = null;

    [SerializeField]
    private Transform m_NewGuideDockBR = null;

    [SerializeField]
    private DragablePanelItemShow m_ItemShow;

    private FresherRewardInfo m_Info = null;

    private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache = null;

    private UIFresherRewardCtrl m_RewardCtrl = null;

    /// <summary>
    /// attachData holds the controller, the top-left dock and the bottom-right dock, in the order
    /// FresherRewardItemList attaches them; the as casts yield null if the order or the types
    /// differ.
    /// </summary>
    private void OnCellCreate(List<object> attachData)
    {
        m_RewardCtrl = attachData[0] as UIFresherRewardCtrl;
        Transform dockTL = attachData[1] as Transform;
        Transform dockBR = attachData[2] as Transform;
        InitAttachData(dockTL, dockBR);
    }

    private void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }

    private void OnCellShow(System.Object refreshData)
    {
        // Any refresh object that is not a FresherRewardInfo becomes null here, and SetItem then
        // logs and returns without touching the cell.
        FresherRewardInfo info = refreshData as FresherRewardInfo;
        SetItem(info);
    }

    private void OnCellHide()
    {
        // Dropping the info means the next SetItem with the same object rebuilds the icons instead
        // of taking the refresh-only path.
        m_Info = null;
    }

    private void SetRewardCtrl(UIFresherRewardCtrl ctrl)
    {
        m_RewardCtrl = ctrl;
    }

    private void InitAttachData(Transform dockTL, Transform dockBR)
    {
        if (m_ItemShow != null)
        {
            m_ItemShow.InitItem(dockTL, dockBR);
        }
        m_HasInit = true;
    }

    public void SetItem(FresherRewardInfo info)
    {
        if (info == null)
        {
            Debug.Log("Set Fresher Reward Item Error: info is null");
            return;
        }
        // Same object as last time: only the labels, the button and their visibility are
        // refreshed, and the icon cells stay as they were built.
        if (info == m_Info)
        {
            RefreshItemState();
            return;
        }
        m_Info = info;
        int index = 0;

        // The cache is created on the first real build and reused after that; Clear returns every
        // occupied cell so the grid refills from its first slot.
        if(m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_GoodsItemPrefab, m_SimpleGrid);
        }
        Clear();
        for (int i = 0; i < info.m_ListReward.Count; i++)
        {
            RewardItemAndMoney rGroup = info.m_ListReward[i];
            // Reward type 1 marks the whole group as VIP, and every icon taken for that group,
            // including its money icon, carries the flag.
            bool isVipReward = rGroup.m_nRewardType == 1 ? true : false;
            for (int j = 0; j < rGroup.m_ListRewardItems.Count; j++)
            {
                RewardItemElem rElem = rGroup.m_ListRewardItems[j];
                GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
                if (rElem != null  && item != null)
                {
                    item.InitGlobItem (rElem.m_nItemID, rElem.m_nCount, rElem.m_nMatune);
                    item.IsVipReward = isVipReward;
                    index++;
                }
            }
            // Money gets one extra icon after the group's items, but only when positive; for
            // example, a group with two items and 500 money occupies three cells.
            if (rGroup.m_nMoney > 0)
            {
                GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
                if (item != null)
                {
                    item.InitMoney(rGroup.m_nMoney);
                    item.IsVipReward = isVipReward;
                    index++;
                }
            }
            RefreshItemState();
            ShowNewGuideArrow();
        }
    }

    private void RefreshItemState()
    {
        // The day label is first filled from the SevenDay_Day tip with the entry ID as argument
        // and is overwritten below only for ID 0, which shows the all-sign text with neither the
        // status label nor the button.
        m_LabelDay.text = SystemTips.GetTipsContent("SevenDay_Day", new string[] { string.Empty, m_Info.m_nID.ToString() });
        if (m_Info.m_nID == 0)
        {
            m_LabelDay.text = SystemTips.GetTipsContent("SevenDay_AllSign", new string[] { string.Empty, m_Info.m_nID.ToString() });
            m_LabelGetReward.gameObject.SetActive (false);
            m_ImageBtnGetReward.gameObject.SetActive (false);
        }
        else if (m_Info.m_bState == FresherRewardState.CannotReceive)
        {
            // Not yet claimable: the status label is shown and the button is visible but disabled,
            // captioned as unreceived.
            m_LabelGetReward.gameObject.SetActive (true);
            m_LabelBtn.text = SystemTips.GetTipsContent("SevenDay_UnReceived");
            m_ImageBtnGetReward.gameObject.SetActive (true);
            m_ImageBtnGetReward.isEnabled = false;
        }
        else if (m_Info.m_bState == FresherRewardState.ReceiveAgain)
        {
            // Claimable again at a price; OnClickGetReward checks the player's money only for this
            // state.
            m_LabelGetReward.gameObject.SetActive (false);
            m_ImageBtnGetReward.gameObject.SetActive (true);
            m_ImageBtnGetReward.isEnabled = true;
            m_LabelBtn.text = SystemTips.GetTipsContent ("SevenDay_ReceiveAgain");
        }
        else if (m_Info.m_bState == FresherRewardState.UnReceived)
        {
            // Claimable now: the button is enabled and the status label is hidden.
            m_LabelGetReward.gameObject.SetActive (false);
            m_ImageBtnGetReward.gameObject.SetActive (true);
            m_ImageBtnGetReward.isEnabled = true;
            m_LabelBtn.text = SystemTips.GetTipsContent("SevenDay_UnReceived");
        }
        else if (m_Info.m_bState == FresherRewardState.Received)
        {
            // Already claimed: the button is hidden and the status label shows the claimed text. A
            // state matching none of these branches leaves the widgets as they were.
            m_ImageBtnGetReward.gameObject.SetActive (false);
            m_LabelGetReward.gameObject.SetActive (true);
            m_LabelGetReward.text = SystemTips.GetTipsContent ("SevenDay_HasGetReward");
        }
    }

    public void Clear ()
    {
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }

    private void OnClickGetReward()
    {
        // A repeat claim needs the player, the role attributes and the activity data. With too
        // little money only an OK box appears; otherwise a yes/no box calls RequestGetRewardMsg on
        // yes. Any other state sends the request directly.
        if (m_Info.m_bState == FresherRewardState.ReceiveAgain)
        {
            PlayerBase player = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
            if (player != null && player.RoleAttr != null && AllActivityData.m_FresherRewardDataInfo != null)
            {
                if ((uint)player.RoleAttr.Money < AllActivityData.m_FresherRewardDataInfo.m_nRecvAgainMoney)
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("SevenDay_LessMoney"), null);
                }
                else
                {
                    TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("SevenDay_SpendGlodsTips", new string[] { string.Empty, AllActivityData.m_FresherRewardDataInfo.m_nRecvAgainMoney.ToString() }),
                        RequestGetRewardMsg, null);
                }
            }
        }
        else
        {
            RequestGetRewardMsg();
        }
    }

    private void RequestGetRewardMsg()
    {
        // Sends the entry's ID, then blocks input on the wait manager until either the success
        // reply or the failure reply arrives; UIFresherRewardCtrl handles both.
        GameMsg_C2S_GetFresherReward msg = new GameMsg_C2S_GetFresherReward();
        msg.m_nID = m_Info.m_nID;
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(new GameMsgType[] { GameMsgType.MSG_S2C_GetFresherRewardSuc, GameMsgType.MSG_S2C_GetFresherRewardFail });
    }

    private void ShowNewGuideArrow()
    {
        // The arrow appears only during the get-welfare guide step with quest state below 4, and
        // only on the cell whose ID equals the current day. The day's state is read from the
        // activity data by ID rather than from m_Info.
        if (NeedShowGuide() && NewGuideData.m_GuideQuestState < 4 && m_Info != null
            && m_Info.m_nID == AllActivityData.m_FresherRewardDataInfo.m_CurrentDay)
        {
            FresherRewardState state = AllActivityData.m_FresherRewardDataInfo.GetStateById(m_Info.m_nID);
            if (state == FresherRewardState.UnReceived)
            {
                if (NewGuideData.m_GuideBlocking)
                {
                    // Blocking guides point down at the dock, clipped by the controller's camera
                    // and the two corner docks; non-blocking guides point left with only the dock.
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideDock, GuideArrowDir.DIR_DOWN, m_RewardCtrl.MainCamera, m_NewGuideDockTL, m_NewGuideDockBR);
                }
                else
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideDock, GuideArrowDir.DIR_LEFT);
                }
            }
        }
    }

    private bool NeedShowGuide()
    {
        return NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideGetWelfare;
    }
}
