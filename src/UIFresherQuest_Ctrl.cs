/*
 * Runs the fresher quest window. Showing it asks the server for the quest list and waits; the
 * reply handler hides the detail widgets and rebuilds the item list. Selecting an item stores it
 * as the current quest and fills the target text, the progress, the rewards and the state button.
 * That button requests the reward for the stored quest, and the success reply refreshes the list
 * and opens the reward window for the same stored quest. The three reply handlers are registered
 * in Start.
 */
using System.Collections.Generic;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Quest;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Quest;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Quest;
using PrideLor.Client.Logic.Tips;

public class UIFresherQuest_Ctrl : UIWnd
{
    /// <summary>
    /// 生成出所有的项目
    /// </summary>
    [SerializeField]
    private FresherQuestItemList mFresherQuestList = null;

    [SerializeField]
    private FresherQuestUIStateBtn m_BtnGetReward = null;

    [SerializeField]
    private UILabel m_TargetTxtLabel = null;

    [SerializeField]
    private UILabel m_CompTxtLabel = null;

    [HideInInspector]
    public FresherQuestItem m_CurQuestItem = null;

    [SerializeField]
    private FresherQuestRewardItemList m_FresherQuestRewardItemList = null;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_fresherquest; }
    }

    void Start ()
    {
        NetObserver.AddNetMsgProcessor (GameMsgType.MSG_S2C_GetFresherQuestRewardSuc, OnGetFresherQuestRewardSuc);
        NetObserver.AddNetMsgProcessor (GameMsgType.MSG_S2C_GetFresherQuestRewardFail, OnGetFresherQuestRewardFail);
        NetObserver.AddNetMsgProcessor (GameMsgType.MSG_S2C_SendFresherQuest, OnSendFresherQuest);
    }

    public override void OnShowWnd (WndData wndData)
    {
        // The request goes out before base.OnShowWnd, and input waits until
        // MSG_S2C_SendFresherQuest arrives and OnSendFresherQuest rebuilds the list.
        GameMsg_C2S_SendFresherQuest msg = new GameMsg_C2S_SendFresherQuest ();
        NetworkMgr.SendMsg (msg);
        MsgWaitMgr.StartWaiting (new GameMsgType[]{GameMsgType.MSG_S2C_SendFresherQuest});
        base.OnShowWnd (wndData);
    }

    public void OnSelectItem (FresherQuestItem freshQuestInfo)
    {
        if (freshQuestInfo != null)
        {
            // Stored so the later reward request and the reward window both refer to this quest; a
            // null selection keeps the previous one.
            m_CurQuestItem = freshQuestInfo;
            ShowQuestItem (freshQuestInfo.GetQuestItem);
        }
    }

    private void ShowQuestItem(QuestItem qItem)
    {
        if(null == qItem)
        {
            Debug.Log("Show Fresher Quest Item Error: qItem is null");
            return;
        }
        // Hiding first means a quest without a doc or a first target keeps both target labels
        // hidden, while the button is shown again below.
        HideAll();
        CFresherQuestDoc qDoc = FresherQuestData.GetQuestDocByID(qItem.m_nQuestID);
        bool hasTarget = false;
        if (qDoc != null)
        {
            string compStr = string.Empty;
            // Only the first target is shown, as completed over required; for example, 3 of 5
            // gives "(3/5)".
            if(qItem.m_listTarget.Count > 0)
            {
                QuestTargetSend qTargetSend = qItem.m_listTarget[0];
                if(qTargetSend != null)
                {
                    compStr = "(" + qTargetSend.m_nCompleteCount.ToString() + "/" + qTargetSend.m_nRequireCount.ToString() + ")";
                    m_TargetTxtLabel.text = qDoc.m_QuestDes;
                    m_TargetTxtLabel.gameObject.SetActive(true);
                    m_CompTxtLabel.text = compStr;
                    m_CompTxtLabel.gameObject.SetActive(true);
                }
            }
	        // hasTarget is true for quests whose ID is at or below the current quest, and stays
	        // false when no doc is found.
	        hasTarget = qDoc.m_QuestID <= FresherQuestData.m_CurrentQuest ? true : false;
        }
        List<RewardItemAndMoney> lRwd = FresherQuestData.GetQuestRewards(qItem);
        m_FresherQuestRewardItemList.ShowItemList(lRwd);

        // The button's look comes from the quest's m_nState cast to QuestState, together with
        // hasTarget.
        m_BtnGetReward.SetState ((QuestState)qItem.m_nState, hasTarget);
        m_BtnGetReward.gameObject.SetActive (true);
    }

    private void HideAll()
    {
        m_BtnGetReward.gameObject.SetActive (false);
        m_TargetTxtLabel.gameObject.SetActive(false);
        m_CompTxtLabel.gameObject.SetActive(false);
    }

    private void OnGetFresherQuestRewardSuc (GameMsgBase msg)
    {
        // The list is refreshed before the reward window opens, so the claimed quest's new state
        // is already visible behind it.
        mFresherQuestList.RefreshItemList ();
        ShowGetRewardWnd ();
    }

    private void ShowGetRewardWnd()
    {
        if (m_CurQuestItem != null)
        {
            // Rewards are recomputed from the stored quest item, so it must still be the one whose
            // claim succeeded; the window uses type 3 with the VipReward_Type_3 title.
            List<RewardItemAndMoney> rList = FresherQuestData.GetQuestRewards(m_CurQuestItem.GetQuestItem);
            string rTitileStr = SystemTips.GetTipsContent("VipReward_Type_3");
            string rContentStr = SystemTips.GetTipsContent("RewardWithVip_Content");
            byte type = 3;
            RewardWithVipWndParam rParam = new RewardWithVipWndParam(rTitileStr, rContentStr, type);
            rParam.SetReward(rList);
            UIMgr.ShowUISync(UIFlag.ui_rewardwithvip, rParam);
        }
    }

    private void OnGetFresherQuestRewardFail (GameMsgBase msg)
    {
        GameMsg_S2C_GetFresherQuestRewardFail info = msg as GameMsg_S2C_GetFresherQuestRewardFail;
        if (info != null)
        {
            // The server's error string is used as a tip key and is looked up before display.
            TipsBoxMgr.ShowOKTipsBox (SystemTips.GetTipsContent (info.m_strError), null);
        }
    }

    private void OnSendFresherQuest (GameMsgBase msg)
    {
        // The detail widgets are hidden before the list is rebuilt from the fresh data.
        HideAll ();
        _InitWnd ();
    }

    private void OnClickReturn ()
    {
        UIMgr.CloseUI (this);
    }

    private void OnStateBtnClickEvent ()
    {
        // Without a selected quest the click sends nothing.
        if (null != m_CurQuestItem)
        {
            GameMsg_C2S_GetFresherQuestReward msg = new GameMsg_C2S_GetFresherQuestReward ();
            msg.m_nQuestID = m_CurQuestItem.GetQuestItem.m_nQuestID;
            NetworkMgr.SendMsg (msg);
            MsgWaitMgr.StartWaiting (new GameMsgType[]{GameMsgType.MSG_S2C_GetFresherQuestRewardSuc
                , GameMsgType.MSG_S2C_GetFresherQuestRewardFail});
        }
    }

    private void _InitWnd()
    {
        mFresherQuestList.InitItemList ();
    }
}
