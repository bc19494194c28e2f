/*
 * Drives the quest window. It shows a column of quest kinds, the quests of the open kind, and a
 * detail and reward panel for the selected quest. Clicks go through Click_KindNode and
 * Click_ItemNode, which keep m_eCurOpenKind and m_nCurMissionID as the shared selection and
 * refresh the panels from QuestData. Server replies chain: a reward grant asks for the quest list,
 * the list reply asks for quest states, and the state reply rebuilds the default view. Alongside
 * this, the new-player guide arrow moves between the reward button, close button, kind nodes and
 * scroll buttons, depending on where the guide quest sits and its state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using PrideLor.Client.Data.Quest;
using PrideLor.Client.Logic.Quest;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Quest;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Logic;

using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;
using EGuideStep = PrideLor.Client.Logic.Guide.NewGuideStep;

// 任务系统
/// <summary>
/// UI.
/// </summary>
public class Mission_Ctrl : UIWnd
{
    #region Properties
    /*==============*/
    public override UIFlag UIID
    {
        get{ return UIFlag.ui_quest;}
    }
    #endregion

    #region Part Node

    /// <summary>
    /// Child panels: kind column, quest details with progress, reward icons, and the quest list of
    /// the open kind. EnableAll switches the last three on and off together.
    /// </summary>
    [SerializeField] private Mission_KindGroup m_KindGroup;
    [SerializeField] private Mission_DataPart m_DataPart;
    [SerializeField] private Mission_RewardList m_RewardPart;
    [SerializeField] private Mission_ItemList m_ItemList;

    /*=================*/
    #endregion

    private ushort m_nCurMissionID = 0;
    /// <summary>
    /// Together with m_nCurMissionID this is the current selection. Zero means no quest is selected
    /// and MAX means no kind is open, which is what OnHideWnd restores so ShowDefaultData falls
    /// back to the MAIN kind on the next show.
    /// </summary>
    private QuestData.EKindType m_eCurOpenKind = QuestData.EKindType.MAX;

    #region Callback
    /*==============*/
	private void Start () 
	{
        // The medal reply handler builds the medal nodes that Refresh_RewardPart could not build
        // because their info was not yet held locally.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GET_MEDALINFO, OnMsgGetMedalInfo);
		Init();
	}

    /// <summary>
    /// Hides the panels and clears ReadyShow while the view is rebuilt. It asks the server for the
    /// state of every known quest and draws the default kind and quest from local data straight
    /// away. The state reply later redraws the same view with fresh states.
    /// </summary>
    public override void OnShowWnd(WndData wndData)
    {
        EnableAll(false);
        ReadyShow = false;

        Send_GetMissionState();
        ShowDefaultData();

        EnableAll(true);
        ReadyShow = true;
    }

    public override void OnHideWnd()
    {
        // Clearing both selections makes the next ShowDefaultData start from the MAIN kind. It
        // also lets Click_ItemNode redraw even when the same quest is picked again.
        m_nCurMissionID = 0;
        m_eCurOpenKind = QuestData.EKindType.MAX;

        HideNewGuideArrow();

        // List and reward nodes are freed before the base hide runs, so the next show builds them
        // again.
        m_ItemList.FreeAll();
        m_RewardPart.FreeAll();

        base.OnHideWnd();
    }

    /*==============*/
    #endregion

    #region Init

    [SerializeField] private Camera m_MainCamera = null;
    /// <summary>
    /// Dock points and top-left/bottom-right corner transforms for the guide arrow. The corners and
    /// m_MainCamera are passed along only when NewGuideData.m_GuideBlocking is set; otherwise only
    /// the dock and direction are given.
    /// </summary>
    [SerializeField] private Transform m_NewGuideRewardDock = null;
    [SerializeField] private Transform m_NewGuideCloseDock = null;
    [SerializeField] private Transform m_NewGuideRewardTL = null;
    [SerializeField] private Transform m_NewGuideRewardBR = null;
    [SerializeField] private Transform m_NewGuideCloseTL = null;
    [SerializeField] private Transform m_NewGuideCloseBR = null;
    /*==============*/
    [SerializeField] private Transform m_NewGuideScrollUpDock = null;
    /// <summary>
    /// The scroll-up and scroll-down arrows are used when the kind holding the guide quest is
    /// reported by CheckKindNodeInView as 1 or 2 rather than 0.
    /// </summary>
    [SerializeField] private Transform m_NewGuideScrollUpTL = null;
    [SerializeField] private Transform m_NewGuideScrollUpBR = null;
	[SerializeField] private Transform m_NewGuideScrollDownDock = null;
    [SerializeField] private Transform m_NewGuideScrollDownTL = null;
    [SerializeField] private Transform m_NewGuideScrollDownBR = null;
    /*==============*/

    private void Init()
    {
        // Each quest reply type is routed to one handler here. Refresh_KindList then builds one
        // node per kind; Init is called only from Start.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetQuestListResult, OnMsg_GetQuestList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetQuestStateRes, OnMsg_StateChange);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_AcceptQuestResult, OnMsg_AcceptQuest);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetQuestRewardResult, OnMsg_GetReward);

        Refresh_KindList();
    }

    /*==============*/
    #endregion

    #region Kind Node

    public void OnClick_KindNode(GameObject gameObj)
    {
        Mission_KindNode kindNode = gameObj.GetComponent<Mission_KindNode>();
        if (kindNode == null)
        {
            Debug.LogError("[Error] OnClick_KindNode Kind Node Error! No Script! Click It! GameObj :" + gameObj);
            return;
        }

        // Clicking the kind that is already open does nothing. Switching kinds clears the selected
        // quest, so Click_KindNode picks the first quest of the new kind.
        if (kindNode.KindType == m_eCurOpenKind)
        {
            return;
        }

        if (kindNode.KindType != m_eCurOpenKind)
        {
            m_nCurMissionID = 0;
        }

        Click_KindNode(kindNode.KindType);
    }

    private void Click_KindNode(QuestData.EKindType eKindType)
    {
        // The kind is stored before the item refresh, because Click_ItemNode reads m_eCurOpenKind
        // when it places the guide arrow.
        m_eCurOpenKind = eKindType;

        Refresh_ItemList(eKindType);

        // The first quest of the kind is picked only when no quest is selected. For a kind whose
        // list is 12 then 15, quest 12 becomes the selection.
        if (m_nCurMissionID == 0)
        {
            List<ushort> missionList = QuestData.Get_KindList(eKindType);
            if (missionList != null && missionList.Count > 0)
            {
                Click_ItemNode(missionList[0]); //默认单击第一个节点
            }
        }

        m_KindGroup.TurnLight(eKindType, true);
    }
    /*==============*/
    #endregion

    #region Item Node

    public void OnClick_ItemNode(GameObject gameObj)
    {
        Mission_ItemNode itemNode = gameObj.GetComponent<Mission_ItemNode>();
        if (itemNode == null)
        {
            Debug.LogError("[Error] OnClick_ItemNode Item Node Error! No Script! Click It! GameObj :" + gameObj);
            return;
        }

        Click_ItemNode(itemNode.MissionID);
    }

    /// <summary>
    /// Needs both the server record (state and targets) and the local doc (name, text, conditions);
    /// if either is missing, nothing changes. Re-clicking the selected quest returns early, so
    /// callers that want a forced redraw clear m_nCurMissionID first, as ShowDefaultData and
    /// OnMsg_GetReward do.
    /// </summary>
    public void Click_ItemNode(ushort nMissionID)
    {
        QuestItem questItem = QuestData.GetQuestByID(nMissionID);
        if (questItem == null)
        {
            Debug.LogError("[Error] No Mission ServerData " + nMissionID);
            return;
        }

        CQuestDocNew questDocNew = QuestData.GetLocalDataByID(nMissionID);
        if (questDocNew == null)
        {
            Debug.LogError("[Error] No Mission LocalData " + nMissionID);
            return;
        }

        if (m_nCurMissionID == nMissionID)
        {
            return;
        }
        // The selection is stored before the panels refresh, since the medal reply handler later
        // reads m_nCurMissionID to decide which medals to build.
        m_nCurMissionID = nMissionID;
        Refresh_RewardPart(nMissionID);
        Set_DataPart(questItem, questDocNew);
        Set_ListNodeLight(nMissionID, true);

        ShowNewGuideArrow(nMissionID, questItem.m_nState, m_eCurOpenKind);
    }

    /*==============*/
    #endregion

    #region Left Buttons

    // 领取奖励按钮
    public void OnClick_GetReward()
    {
        // A quest whose completion needs items handed in first shows a yes/no box, and
        // RequestGetReward is sent only on confirm. A quest without that condition is claimed at
        // once. If the item condition has no item list, an error is logged and nothing is sent.
        CQuestDocNew questDoc = QuestData.GetLocalDataByID(m_nCurMissionID);
        if (questDoc == null)
        {
            Debug.LogError("Mission_Ctrl OnClick_GetReward get questItem failed.");
            return;
        }

        IQuestComplete iQuestComplete = questDoc.GetComplete(Quest_Complete_Type.Quest_Complete_ObtainItem);
        if (iQuestComplete != null)
        {
            QuestCompleteItemBase questReward = iQuestComplete as QuestCompleteItemBase;
            // 先弹出上交任务物品的提示框,玩家确定提交才发送领取奖励给服务器
            if (questReward.Items != null)
            {
                List<RewardItemElem> items = new List<RewardItemElem>();
                QuestCompleteItem tmpItem = null;
                List<IQuestComplete> tmpItems = questReward.Items;
                for (int i = 0, length = tmpItems.Count; i < length; ++i)
                {
                    // Each entry becomes one line of the exchange tip with its item ID and
                    // required quantity. For example, a condition needing 2 of one item and 1 of
                    // another gives two entries with counts 2 and 1.
                    tmpItem = tmpItems[i] as QuestCompleteItem;
                    RewardItemElem reward = new RewardItemElem();
                    reward.m_nItemID = tmpItem.Item.ItemID;
                    reward.m_nCount = tmpItem.Item.QuantityRequired;
                    items.Add(reward);
                }
                string strTips = GlobalFunc.GetExchangeTips(items);
                TipsBoxMgr.ShowYesNoTipsBox(strTips, RequestGetReward);
            }
            else
            {
                Debug.LogError("Mission_Ctrl questCompleteBase Items can not be null.");
            }

        }
        else
        {
            RequestGetReward();
        }
    }

    private void RequestGetReward()
    {
        // Reads m_nCurMissionID when the confirm callback fires, not when the tip box was opened.
        GameMsg_C2S_GetReward msg_c2s = new GameMsg_C2S_GetReward();
        msg_c2s.m_nQuestID = m_nCurMissionID;
        NetworkMgr.SendMsg(msg_c2s);
    }

    // 离开按钮后回到玩法主界面
    public void OnClick_Close()
    {
        UIMgr.CloseUI(this);
    }

    /*==============*/
    #endregion

    #region Detail Func

    // 刷新任务每个小种类的数据
    public void Refresh_KindList()
    {
        // Builds matching lists of kind and display name for each kind value from 0 up to MAX, so
        // index i of one list pairs with index i of the other.
        List<QuestData.EKindType> eTypeList = new List<QuestData.EKindType>();
        List<string> strKindList = new List<string>();
        QuestData.EKindType eKindType = QuestData.EKindType.MAX;

        for (int i = 0; i < (int)QuestData.EKindType.MAX; i++)
        {
            eKindType = (QuestData.EKindType)(byte)i;
            eTypeList.Add(eKindType);
            strKindList.Add(QuestData.SwitchKindName(eKindType));
        }

        m_KindGroup.InitKindGroup();
        m_KindGroup.CreateKinds(eTypeList, strKindList);
    }

    private void Refresh_RewardPart(object obj)
    {
        // The argument must box a ushort; any other boxed type makes this unboxing cast throw.
        ushort missionID = (ushort)obj;

        m_RewardPart.gameObject.SetActive(true);

        // Old empty item and medal nodes are freed, and AndRewardBegin starts a new layout before
        // any node is added.
        m_RewardPart.FreeEmptyItemNode();
        m_RewardPart.FreeEmptyMedalNode();

        m_RewardPart.AndRewardBegin();

        List<int> listNum;
        List<Quest_Reward_Type> listRwdType;
        List<CQuestItem> listItem;

        int medalOK = QuestData.GetMissionReward_Medal(missionID, false);
        // The normal medal (false) and the VIP medal (true), as the popup asks for them.
        int medalOff = QuestData.GetMissionReward_Medal(missionID, true);

        // The false set is added before the true set. Each set adds its values first, then items
        // filtered by the player's gender. Item nodes are created only for a non-empty list, and
        // Reposition lays everything out once at the end.
        if (QuestData.GetMissionRewardList_Numerical(missionID, false, out listRwdType, out listNum))
        {
            m_RewardPart.Create_Value(listNum, listRwdType);
        }

        PlayerBase LocalPlayer = CommonLogicData.MainPlayer;
        if(QuestData.GetMissionRewardList_Item(missionID, false, LocalPlayer.RoleAttr.IsBoy, out listItem) && listItem != null && listItem.Count != 0)
        {
            m_RewardPart.Create_Item(listItem, false);
        }

        if (QuestData.GetMissionRewardList_Numerical(missionID, true, out listRwdType, out listNum))
        {
            m_RewardPart.Create_Value(listNum, listRwdType);
        }

        if (QuestData.GetMissionRewardList_Item(missionID, true, LocalPlayer.RoleAttr.IsBoy, out listItem) && listItem != null && listItem.Count != 0)
        {
            m_RewardPart.Create_Item(listItem, true);
        }

        m_RewardPart.Reposition();

        //建立奖励需要勋章，如果本地还没有这个勋章数据，会请求勋章数据
        List<int> medalIDs = new List<int>();
        // A medal ID of zero is never requested, and only medals with no local MedalInfo are asked
        // for. For example, medals 0 and 40 with 40 unknown send a request for just 40.
        if(medalOK != 0 && MedalData.GetMedalInfo(medalOK) == null)
        {
            medalIDs.Add(medalOK);
        }
        if(medalOff != 0 && MedalData.GetMedalInfo(medalOff) == null)
        {
            medalIDs.Add(medalOff);
        }

        //某些勋章本地没有信息所以不能建立勋章，等服务器返回了需要的勋章数据再进行勋章播面
        if(medalIDs.Count > 0)
        {
            //该协议的返回信息会自动填充到本地数据
            GameMsg_C2S_GetMedalInfo msg = new GameMsg_C2S_GetMedalInfo();
            msg.m_ListIDs = medalIDs;
            NetworkMgr.SendMsg(msg);

            // Medal nodes are not built on this path. OnMsgGetMedalInfo builds both once the reply
            // arrives.
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GET_MEDALINFO);
        }
        else//兼容如果奖励没有勋章逻辑依然正常（当前部分任务有勋章部分没有勋章，外加奖励身上勋章因为VIP的原因也会变动为空，如果不加以判断则会导致播面错误）
        {
            m_RewardPart.Create_Medal(medalOK);
            m_RewardPart.Create_Medal(medalOff, true);
        }
        
    }

    private void OnMsgGetMedalInfo(GameMsgBase msg)
    {
        CreateMedal();
    }

    private void CreateMedal()
    {
        // Looks up the medals again from m_nCurMissionID rather than from the request. A reply
        // that arrives after another quest was selected therefore builds that quest's medals.
        int medalOK = QuestData.GetMissionReward_Medal(m_nCurMissionID, false);
        int medalOff = QuestData.GetMissionReward_Medal(m_nCurMissionID, true);

        m_RewardPart.Create_Medal(medalOK);
        m_RewardPart.Create_Medal(medalOff, true);
    }

    // 存较少节点
    public void SaveNecessaryItemNodeAndDeleteOther(int nNeedCount)
    {
        // Passes the needed count to the list's FreeEmptyItemNode before Refresh_ItemList fills
        // the list.
        m_ItemList.FreeEmptyItemNode(nNeedCount);
    }

    // to data
    private void Set_DataPart(QuestItem questItem, CQuestDocNew questDocNew)
    {
        // Progress is the sum of completed counts over the sum of required counts across all
        // targets. For example, targets at 3 of 5 and 2 of 5 give 5/10 = 0.5. With no targets it
        // stays 0. If every required count is zero, the float division gives NaN or infinity. A
        // claimable quest always shows 1.
        float fProgress = 0.0f;

        float fCompleteCnt = 0.0f;
        float fFinishCnt = 0.0f;
        if (questItem.m_listTarget.Count != 0)
        {
            for (int i = 0; i < questItem.m_listTarget.Count; i++)
            {
                fCompleteCnt += questItem.m_listTarget[i].m_nCompleteCount;
                fFinishCnt += questItem.m_listTarget[i].m_nRequireCount;
            }
            fProgress = fCompleteCnt / fFinishCnt;
        }

        if (questItem.m_nState == (byte)QuestState.QuestState_Claimable)
        {
            fProgress = 1.0f;
        }

        m_DataPart.Set_DataPart(questDocNew.BaseInfo.Name, questDocNew.BaseInfo.Description,
                                GetQuestConditionString(questDocNew, questItem), fProgress, (QuestState)questItem.m_nState);
        m_DataPart.gameObject.SetActive(true);
    }

    // to list
    public void Set_ListNodeLight(ushort nMissionID, bool isLight)
    {
        m_ItemList.TurnLight(nMissionID, isLight);
    }

    // to list
    public void ResetItemState(ushort id, QuestState qState)
    {
        // Updates the state of one list node, logging and skipping when the list reference is
        // unset.
        if (m_ItemList == null)
        {
            Debug.LogError("ResetItemState Item List == null");
            return;
        }
        m_ItemList.ResetItemState(id, qState);
    }

    public void EnableAll(bool isEnable)
    {
        m_DataPart.gameObject.SetActive(isEnable);
        m_RewardPart.gameObject.SetActive(isEnable);
        m_ItemList.gameObject.SetActive(isEnable);
    }

    /*==============*/
    #endregion

    #region Msg Callback

    public void OnMsg_AcceptQuest(GameMsgBase msg)
    {
        GameMsg_S2C_AcceptQuestResult backMsg = msg as GameMsg_S2C_AcceptQuestResult;
        if (backMsg == null)
        {
            Debug.LogError("[Error] OnMsg_AcceptQuest Msg == NULL");
            return;
        }
		// 接受任务，服务器返回结果通知。
        QuestData.EKindType eKindType = QuestData.GetMissionKindTypeByID(backMsg.m_nQuestID);
        // The list is rebuilt only when the accepted quest belongs to the open kind. The guide
        // arrow is placed with the state from the reply, not the one in QuestData.
        if (eKindType == m_eCurOpenKind)
        {
            Refresh_ItemList(m_eCurOpenKind);
        }

        ShowNewGuideArrow(backMsg.m_nQuestID, backMsg.m_nState, m_eCurOpenKind);
    }

    // 服务器返回了任务状态
    private void OnMsg_StateChange(GameMsgBase msg)
    {
        // Rebuilds the default view first, then pushes each returned state onto its list node.
        // Quests not in the open kind's list are skipped. States arrive as ushort and are narrowed
        // to byte before becoming QuestState.
        GameMsg_S2C_GetQuestStateRes backMsg = msg as GameMsg_S2C_GetQuestStateRes;
        if (backMsg != null)
        {
            ShowDefaultData();

            foreach (KeyValuePair<ushort, ushort> kvp in backMsg.m_QuestState)
            {
                if (m_ItemList.CheckMissionInList(kvp.Key))
                {
                    ResetItemState(kvp.Key, (QuestState)(byte)kvp.Value);
                }
            }
        }
    }

    public void OnMsg_GetReward(GameMsgBase msg)
    {
        GameMsg_S2C_GetQuestRewardResult backMsg = msg as GameMsg_S2C_GetQuestRewardResult;
        if (backMsg != null)
        {
            // A non-zero result shows the error tip and leaves the selection alone. On zero, the
            // selection is cleared and the quest list is requested again; through
            // OnMsg_GetQuestList and OnMsg_StateChange this leads to a state request and a redraw.
            // The reward popup then opens.
            if (backMsg.m_nResult != 0)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Quest_HaveRewardError"));
            }
            else
            {
                m_nCurMissionID = 0;
                Send_GetMissionList();
                ShowNewGuideArrow(backMsg.m_nQuestID, 5, m_eCurOpenKind);

                // 奖励翻倍
                PopWnd_RewardWithVip(backMsg.m_nQuestID);
            }
                
        }
    }

    /// <summary>
    /// The list reply only triggers a state request for all quests, so the redraw waits for the
    /// state reply.
    /// </summary>
    public void OnMsg_GetQuestList(GameMsgBase msg)
    {
        Send_GetMissionState();
    }

    public void Send_GetMissionList()
    {
        GameMsg_C2S_GetQuestList msg_c2s = new GameMsg_C2S_GetQuestList();
        NetworkMgr.SendMsg(msg_c2s);
    }

    private void Send_GetMissionState()
    {
        Send_GetMissionState(null);
    }

    /// <summary>
    /// A null list means every quest QuestData knows, gathered with GetQuests; a given list is sent
    /// as is. The wait started after sending is for the state reply.
    /// </summary>
    private void Send_GetMissionState(List<ushort> listIDs)
    {
        if (listIDs == null)
        {
            listIDs = new List<ushort>();
            QuestData.GetQuests(ref listIDs);
        }
        GameMsg_C2S_GetQuestState msg = new GameMsg_C2S_GetQuestState();
        msg.m_QuestIDList.AddRange(listIDs);

        NetworkMgr.SendMsg(msg);

        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetQuestStateRes);
    }

    /// <summary>
    /// Sends the same claim message as RequestGetReward for the selected quest, without any hand-in
    /// confirmation.
    /// </summary>
    public void Send_GetReward()
    {
        // 领取奖励
        GameMsg_C2S_GetReward msg_c2s = new GameMsg_C2S_GetReward();
        msg_c2s.m_nQuestID = m_nCurMissionID;
        NetworkMgr.SendMsg(msg_c2s);
    }

    /*==============*/
    #endregion

    #region Tools
    private void Refresh_ItemList(QuestData.EKindType eKindType)
    {
        // The list's kind is set even when the kind has no mission list. In that case the method
        // stops after the warning, and no nodes are freed or created.
        m_ItemList.m_eKindType = eKindType;

        List<ushort> missionList = QuestData.Get_KindList(eKindType);
        if (missionList == null)
        {
            Debug.LogWarning("[Warning]Mission ID List == NULL " + eKindType);
            return;
        }

        // 删除多余的，存下需求量item。
        SaveNecessaryItemNodeAndDeleteOther(missionList.Count);

        // 更新列表数据
        List<ushort> idList = new List<ushort>();
        List<string> nameList = new List<string>();
        List<QuestState> stateList = new List<QuestState>();
        // Builds matching ID, name and state lists. A quest missing local or server data stops the
        // whole refresh before Create runs.
        for (int i = 0; i < missionList.Count; i++)
        {
            CQuestDocNew questDocNew = QuestData.GetLocalDataByID(missionList[i]);
            if (questDocNew == null)
            {
                Debug.LogError("[Error] No Mission LocalData " + missionList[i]);
                return;
            }

            QuestItem questItem = QuestData.GetQuestByID(missionList[i]);
            if (questItem == null)
            {
                Debug.LogError("[Error] No Mission ServerData " + missionList[i]);
                return;
            }

            idList.Add(missionList[i]);
            nameList.Add(questDocNew.BaseInfo.Name);
            stateList.Add((QuestState)questItem.m_nState);
        }
        m_ItemList.Create(idList, nameList, stateList);
    }

    /// <summary>
    /// Joins the text of each non-null completion condition, each followed by sectionEnd. For
    /// conditions A and B this gives A, end, B, end; the trailing end is then trimmed and pageEnd
    /// appended.
    /// </summary>
    public string GetQuestConditionString(CQuestDocNew qDoc, QuestItem qItem)
    {
        string questCompletePara = string.Empty;
        string sectionEnd = CompleteString.Instance.cs_End;
        string pageEnd = CompleteString.Instance.cs_EndAll;

        Dictionary<Quest_Complete_Type, IQuestComplete> tmpDic = qDoc.Complete;
        foreach (KeyValuePair<Quest_Complete_Type, IQuestComplete> kvp in tmpDic)
        {
            IQuestComplete questCompleteBase = kvp.Value;
            if (questCompleteBase == null)
            {
                continue;
            }

            // 获取条件的描述翻译
            questCompletePara = questCompletePara + Mission_Util.GetCompleteString(questCompleteBase, qItem) + sectionEnd;
        }

        // 结束符
        if (!string.IsNullOrEmpty(questCompletePara))
        {
            // TrimEnd removes every trailing character found in sectionEnd, not the string as a
            // whole. With no conditions the result is empty and gets no pageEnd.
            questCompletePara = questCompletePara.TrimEnd(sectionEnd.ToCharArray()) + pageEnd;
        }
        return questCompletePara;
    }

    // 领取任务奖励界面弹出显示
    private void PopWnd_RewardWithVip(ushort nMissionID)
    {
        // 获取任务奖励信息
        string title = SystemTips.GetTipsContent("RewardWithVip_Title");
        string desc = SystemTips.GetTipsContent("RewardWithVip_Content");

        // "TYPE_ADVANCE"      : 6,   // 提前奖励翻倍
        byte rewardType = 6;

        List<int> listNumReward;
        List<Quest_Reward_Type> listNumType;
        List<CQuestItem> listItem;

        List<int> listNumReward_P;
        List<Quest_Reward_Type> listNumType_P;
        List<CQuestItem> listItem_P;

        int nMedal = 0, nMedalPreffer = 0;

        PlayerBase mainPlayer = CommonLogicData.MainPlayer;

        QuestData.GetMissionRewardList_Numerical(nMissionID, false, out listNumType, out listNumReward);
        QuestData.GetMissionRewardList_Item(nMissionID, false, mainPlayer.RoleAttr.IsBoy, out listItem);
        QuestData.GetMissionRewardList_Numerical(nMissionID, true, out listNumType_P, out listNumReward_P);
        QuestData.GetMissionRewardList_Item(nMissionID, true, mainPlayer.RoleAttr.IsBoy, out listItem_P);
        nMedal = QuestData.GetMissionReward_Medal(nMissionID, false);
        nMedalPreffer = QuestData.GetMissionReward_Medal(nMissionID, true);

        //初始化材料
        RewardWithVipWndParam rwvParam = new RewardWithVipWndParam(title, desc, rewardType);

        // Each set becomes one RewardItemAndMoney: type 0 for the false lists and type 1 for the
        // true lists. A set is added only if it holds something, so with neither the window
        // receives an empty list.
        List<RewardItemAndMoney> listReward = new List<RewardItemAndMoney>();

        RewardItemAndMoney rwmNormal = new RewardItemAndMoney();
        rwmNormal.m_nMedalID = nMedal;
        if (listNumType != null && listNumReward != null)
        {
            for (int i = 0; i < listNumType.Count; ++i)
            {
                // Values and types are paired by index, and each reward type is mapped to an item
                // type first. For example, types [A, B] with values [100, 5] add A→100 and B→5.
                rwmNormal.AddNumericalReward(QuestData.GetItemTypeFromRewardType(listNumType[i]), listNumReward[i]);
            }
        }
        if (listItem != null)
        {
            rwmNormal.m_ListRewardItems = QuestData.TurnMissionRewardToCommonItem(listItem);
        }
        if (!rwmNormal.IsEmpty())
        {
            rwmNormal.m_nRewardType = 0;
            listReward.Add(rwmNormal);
        }

        RewardItemAndMoney rwmAdvance = new RewardItemAndMoney();
        rwmAdvance.m_nMedalID = nMedalPreffer;
        if (listNumType_P != null && listNumReward_P != null)
        {
            for (int i = 0; i < listNumType_P.Count; ++i)
            {
                rwmAdvance.AddNumericalReward(QuestData.GetItemTypeFromRewardType(listNumType_P[i]), listNumReward_P[i]);
            }
        }
        if (listItem_P != null)
        {
            rwmAdvance.m_ListRewardItems = QuestData.TurnMissionRewardToCommonItem(listItem_P);
        }
        if (!rwmAdvance.IsEmpty())
        {
            rwmAdvance.m_nRewardType = 1;
            listReward.Add(rwmAdvance);
        }

        rwvParam.SetReward(listReward);

        // 提交弹出领奖翻倍窗口
        UIMgr.ShowUISync(UIFlag.ui_rewardwithvip, rwvParam);
    }
    #endregion

    #region New Guide

    public void StartScrollKind()
    {
        // When another kind holds the pending guide quest, the arrow is detached. ScrollKind
        // places it again from the current selection.
        QuestData.EKindType noHaveGuideKindType = CheckOtherKindHasNewGuide(m_eCurOpenKind);
        if (noHaveGuideKindType != QuestData.EKindType.MAX)
        {
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }
    }
    
    public void ScrollKind()
    {
        // Recomputes the guide arrow for the selected quest. It logs and returns if that quest has
        // no server data.
        QuestItem questItem = QuestData.GetQuestByID(m_nCurMissionID);
        if (questItem == null)
        {
            Debug.LogError("[Error] No Mission ServerData in Kind Scroll " + m_nCurMissionID);
            return;
        }
        ShowNewGuideArrow(m_nCurMissionID, questItem.m_nState, m_eCurOpenKind);
    }

    private QuestData.EKindType CheckOtherKindHasNewGuide(QuestData.EKindType eCurKind)
    {
        // Scans every kind except the current one in enum order and returns the first whose quest
        // list contains the guide quest. MAX means no other kind qualifies.
        for (int i = 0; i < (int)QuestData.EKindType.MAX; i++)
        {
            if ((byte)i == (byte)eCurKind)
            {
                continue;
            }

            List<ushort> missionList = QuestData.Get_KindList((QuestData.EKindType)(byte)i);
			// The guide quest counts only while it is claimable or active.
			if (missionList.Contains(NewGuideData.m_GuideQuestID))
            {
                QuestItem questItem = QuestData.GetQuestByID(NewGuideData.m_GuideQuestID);
                if (questItem.m_nState == (byte)QuestState.QuestState_Claimable || questItem.m_nState == (byte)QuestState.QuestState_Active)
                {
					return (QuestData.EKindType)(byte)i;
                }
            }
        }
        return QuestData.EKindType.MAX;
    }

    private void ShowDefaultData()
    {
        //初始化要打开的Kind 和 选择的Mission列表
        if (m_eCurOpenKind == QuestData.EKindType.MAX)
        {
            // A closed window opens on the MAIN kind; otherwise the last open kind is kept. The
            // selected quest is always cleared, so the first quest of the kind is drawn again.
            m_eCurOpenKind = QuestData.EKindType.MAIN;
        }
        m_nCurMissionID = 0;

        bool isFind = false;
        QuestData.EKindType eDefaultKind = QuestData.EKindType.MAX;

        for (int i = 0; i < (int)QuestData.EKindType.MAX; i++)
        {
            QuestData.EKindType curKindType = (QuestData.EKindType)(byte)i;
            // Each kind node is told whether it has quests and whether one is finished. The first
            // kind with quests, in enum order, becomes eDefaultKind; it stays MAX if every kind is
            // empty.
            int kindCount = QuestData.Get_KindList(curKindType).Count;

            m_KindGroup.RefreshKindState(curKindType, kindCount != 0, QuestData.HasMissionFinishInKind(curKindType));

            if (kindCount != 0 && !isFind)
            {
                eDefaultKind = curKindType;
                isFind = true;
            }
        }

        
        // Keeps the open kind if it still has quests, otherwise switches to eDefaultKind. For
        // example, an empty open kind with kinds 0 and 2 holding quests opens kind 0.
        if (QuestData.Get_KindList(m_eCurOpenKind).Count == 0)
        {
            // 跳到有东西的类型里去
            Click_KindNode(eDefaultKind);
        }
        else
        {
            // 跳去用户刚才点击的那一组去
            Click_KindNode(m_eCurOpenKind);
        }

        // Of the three view results, only 1 resets the kind column position; 0 and 2 leave it as
        // it is.
        int index = m_KindGroup.CheckKindNodeInView(eDefaultKind);
        switch (index)
        {
            case 0:
                break;
            case 1:
                m_KindGroup.ResetPosition();
                break;
            case 2:
                break;
        }

    }

    private void ShowNewGuideArrow(ushort questid, byte state, QuestData.EKindType curType)
    {
        // If no other kind holds the pending guide quest, the arrow points at this window's reward
        // or close button. Otherwise it points at that kind's node when the result is 0, or at the
        // scroll-up or scroll-down button when the result is 1 or 2.
        QuestData.EKindType noHaveGuideKindType = CheckOtherKindHasNewGuide(curType);
        if (noHaveGuideKindType == QuestData.EKindType.MAX)
        {
            ShowNewGuideArrow_Mission(questid, state);
        }
        else
        {
            int index = m_KindGroup.CheckKindNodeInView(noHaveGuideKindType);
            switch(index)
            {
                case 0:
                    ShowNewGuideArrow_Kind(noHaveGuideKindType);
                    break;
                case 1:
                    ShowNewGuideArrow_Scroll(true);
                    break;
                case 2:
                    ShowNewGuideArrow_Scroll(false);
                    break;
            }
        }
    }

    private void ShowNewGuideArrow_Scroll(bool isUp)
    {
		if(isUp)
		{
			// Both scroll arrows point right to left and always pass the camera and corners.
			DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideScrollUpDock,
                                                                  GuideArrowDir.R2L,
			                                                      m_MainCamera, m_NewGuideScrollUpTL, m_NewGuideScrollUpBR);
		}
		else
		{
			DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideScrollDownDock,
                                                                  GuideArrowDir.R2L,
			                                                      m_MainCamera, m_NewGuideScrollDownTL, m_NewGuideScrollDownBR);
		}
    }

    private void ShowNewGuideArrow_Kind(QuestData.EKindType curType)
    {
        // A missing kind node leaves the arrow where it already is.
        Mission_KindNode kindNode = m_KindGroup.GetKindNode(curType);
        if (kindNode == null)
        {
            return;
        }

        DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(kindNode.NewGuideDock,
                                                              GuideArrowDir.R2L,
                                                              m_MainCamera, kindNode.NewGuideTL, kindNode.NewGuideBR);
    }

    private void ShowNewGuideArrow_Mission(ushort questid, byte state)
    {
		// For the guide quest itself, a claimable state points top-to-bottom at the reward dock. A
		// claimed or active state points left-to-right at the close dock. Any other state places
		// nothing.
		if (questid == NewGuideData.m_GuideQuestID)
        {
            if (state == (byte)QuestState.QuestState_Claimable)
            {
                if (NewGuideData.m_GuideBlocking)
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideRewardDock,
                                                                          GuideArrowDir.T2B,
                                                                          m_MainCamera, m_NewGuideRewardTL, m_NewGuideRewardBR);
                }
                else
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideRewardDock,
                                                                          GuideArrowDir.T2B);
                }
            }
            else if (state == (byte)QuestState.QuestState_Claimed || state == (byte)QuestState.QuestState_Active)
            {
                if (NewGuideData.m_GuideBlocking)
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock,
                                                                          GuideArrowDir.L2R,
                                                                          m_MainCamera, m_NewGuideCloseTL, m_NewGuideCloseBR);
                }
                else
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock,
                                                                          GuideArrowDir.L2R);
                }
            }
        }
        else if (NewGuideData.m_CurrentGuideStep != EGuideStep.EGUIDE_STEP_NONE)
        {
			// While a guide step runs and another quest is selected, a claimable guide quest is
			// marked in the list. Any other state points at the close button instead.
			if (NewGuideData.m_GuideQuestState == (byte)QuestState.QuestState_Claimable)
            {
                m_ItemList.ShowGuideItemNode(NewGuideData.m_GuideQuestID);
            }
            else
            {
                if (NewGuideData.m_GuideBlocking)
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock,
                                                                          GuideArrowDir.L2R,
                                                                          m_MainCamera, m_NewGuideCloseTL, m_NewGuideCloseBR);
                }
                else
                {
                    DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideCloseDock,
                                                                          GuideArrowDir.L2R);
                }
            }
        }
    }

    private void HideNewGuideArrow()
    {
        // Acts only while a guide step is running. A claimable or active guide quest gets its
        // arrow detached, and NewGuide_ShowGuideArrow is broadcast. Otherwise, a completed step
        // has its flag cleared first, and the step itself is cleared only when m_TempGuideStep
        // matches the current step.
        if (NewGuideData.m_CurrentGuideStep != EGuideStep.EGUIDE_STEP_NONE)
        {
			if(NewGuideData.m_GuideQuestState == (byte)QuestState.QuestState_Claimable
               || NewGuideData.m_GuideQuestState == (byte)QuestState.QuestState_Active)
            {
                DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
                PrideLor.Client.Common.Messengers.Messenger.Broadcast("NewGuide_ShowGuideArrow");
            }
            else if (NewGuideData.m_GuideStepComplete)
            {
                NewGuideData.m_GuideStepComplete = false;
                if (NewGuideData.m_TempGuideStep == NewGuideData.m_CurrentGuideStep)
                {
                    NewGuideData.ClearNewGuideStep();
                }
                DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
                PrideLor.Client.Common.Messengers.Messenger.Broadcast("NewGuide_ShowGuideArrow");
            }
		}
	}

    #endregion
}
