/*
 * Runs the daily activeness window. Showing or refreshing it only sends a data request. The reply
 * clears the old entries, spawns one ActivenessItem per condition into a scrolling grid and one
 * ActivenessReward chest per tier along the progress line, placed in proportion to the chest's
 * threshold. It then positions the score marker and the progress bar. A claim reply refreshes that
 * chest and pops up the rewards. Two dictionaries map conditions and reward indexes to their
 * spawned controllers so they can be updated or destroyed; ClearActiveness empties them before
 * each rebuild and on hide or close. OpenPage sends each condition to the screen or action that
 * serves it.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client;
using PrideLor.Client.Common;
using Common = PrideLor.Client.Common;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Activeness;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.Lantern;
using System.Linq;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Network.MagicArray;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.DanceGroup;

public class ActivenessUI_Controller : UIMenuWnd
{
    #region Variable Definition

    [SerializeField]
    private GameObject m_ActivenessItemObj;
    [SerializeField]
    private UIDraggablePanel m_ItemsListDragPanel;
    [SerializeField]
    private UIGrid m_ItemsListGrid;
    [SerializeField]
    private GameObject m_RewardItemObj;
    [SerializeField]
    private GameObject m_RewardLineObj;
    [SerializeField]
    private GameObject m_RewardsListObj;
    [SerializeField]
    private GameObject m_CurrentScoreObj;
    [SerializeField]
    private UILabel m_CurrentScoreLabel;
    [SerializeField]
    private UISprite m_ProgressSprite;


    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so each condition may appear only once per data
    /// reply.
    /// </summary>
    private Dictionary<EActivenessCondition, ActivenessItem> m_ItemCtrlsDic = new Dictionary<EActivenessCondition, ActivenessItem>();
    private Dictionary<ushort, ActivenessReward> m_RewardCtrlsDic = new Dictionary<ushort, ActivenessReward>();
    /// <summary>
    /// Chest thresholds from the latest reply; the score marker is hidden when the day score equals
    /// one of them.
    /// </summary>
    private List<uint> m_MinActivenessList = new List<uint>();

    #endregion


	#region Property

    public override UIFlag UIID
    {
        get { return UIFlag.ui_activeness; }
    }

    /// <summary>
    /// Written by a chest when it is clicked and read by chests in OnShowRewardView to decide which
    /// one refreshes.
    /// </summary>
    public ushort CurrentSelectedRewardIndex
    {
        get;
        set;
    }

    #endregion


	#region Method

    protected override void Awake()
    {
        base.Awake();

        CurrentSelectedRewardIndex = 0;
    }

    public override void OnHideWnd()
    {
        // Destroys the spawned items and chests before hiding, so the next show rebuilds them from
        // fresh data.
        ClearActiveness();

        // Only the first hide sets the flag and broadcasts "HAS_OPEN_ACTIVENESS"; later hides skip
        // both.
        if (!ActivenessData.HasOpenActiveness)
        {
            ActivenessData.HasOpenActiveness = true;
            Messenger.Broadcast("HAS_OPEN_ACTIVENESS");
        }
        

        base.OnHideWnd();
    }

    public override void OnShowWnd(WndData wndData)
    {
        // Nothing is built here; the content appears only when the data reply reaches
        // HandleNetEvent.
        InitWnd();
    }

    public override void OnRefreshWnd()
    {
        InitWnd();
    }

    private void InitWnd()
    {
        // 发送请求
        GameMsg_C2S_GetActivenessData msg = new GameMsg_C2S_GetActivenessData();
        NetworkMgr.SendMsg(msg);
        // Waits on the reply type that Start registered HandleNetEvent for.
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetActivenessDataRes);
    }

    public void HandleCloseEvent()
    {
        // Clears the entries before closing, the same as the hide path.
        ClearActiveness();
        UIMgr.CloseUI(this);
    }

    public void OpenPage(EActivenessCondition condition)
    {
        switch (condition)
        {
            case EActivenessCondition.CheckIn:
                // Windows opened from here receive this window's UIID.
                UIMgr.ShowUISync(UIFlag.ui_signin, null, this.UIID);
                break;
            case EActivenessCondition.DiffModeMusic:
            case EActivenessCondition.MatchMusic:
                EnterLobby();
                break;
            case EActivenessCondition.Quest:
                UIMgr.ShowUISync(UIFlag.ui_quest, null, this.UIID);
                break;
            case EActivenessCondition.RewardVip:
                UIMgr.ShowUISync(UIFlag.ui_vip, null, this.UIID);
                break;
            case EActivenessCondition.Stage:
                // Sends an analytics event name before asking LanternData to create a room.
                GlobalFunc.SendUmengEventName("mofa_sd_huoyue_in");
                LanternData.RequestCreatLanternRoom();
                break;
            case EActivenessCondition.Share:
                OnActiveShare();
                break;
            case EActivenessCondition.Magic:
                GlobalFunc.SendUmengEventName("xingyun_mf_huoyue_in");
                EnterMagicArr();
                break;
            case EActivenessCondition.StarShowSendGift:
                // Both star-show conditions trigger the same headline message call.
                StarShowData.SendHeadlineMsg();
                break;
            case EActivenessCondition.StarShowGetAnnouncement:
                StarShowData.SendHeadlineMsg();
                break;
            case EActivenessCondition.DanceGroupActive:
            {
                if (MyDanceGroupData.HasDanceGroup)
                {
                    // Without a dance group, a tips box is shown instead of opening the group
                    // window.
                    UIMgr.ShowUISync(UIFlag.ui_mydancegroup, this.UIID, null, this.UIID);
                }
                else
                {
                    var content = SystemTips.GetTipsContent("Activeness_NoDanceGroup");
                    TipsBoxMgr.ShowOKTipsBox(content);
                }
            }
                break;
            default:
                // Unhandled conditions only log a warning and open nothing.
                Debug.LogWarning("Invalid Activeness Condition : " + condition);
                break;
        }
    }

    private void ClearActiveness()
    {
        // The keys are copied to an array first, and the dictionaries are emptied only after every
        // entry has been destroyed.
        ushort[] rewardIndexes = m_RewardCtrlsDic.Keys.ToArray();
        for (int i = rewardIndexes.Length - 1; i >= 0; i--)
        {
            m_RewardCtrlsDic[rewardIndexes[i]].DestroySelf();
        }

        EActivenessCondition[] conditions = m_ItemCtrlsDic.Keys.ToArray();
        for (int i = conditions.Length - 1; i >= 0; i--)
        {
            m_ItemCtrlsDic[conditions[i]].DestroySelf();
        }

        m_RewardCtrlsDic.Clear();
        m_ItemCtrlsDic.Clear();
        // The thresholds are cleared with the controllers so the score-marker check matches the
        // next rebuild.
        m_MinActivenessList.Clear();
    }

    #endregion
	

	#region Subroutine

    /// <summary>
    /// Both message types are routed here, so the branch is chosen by the runtime type of the
    /// message.
    /// </summary>
    private void HandleNetEvent(GameMsgBase msgBase)
    {
        if (msgBase != null)
        {
            System.Type type = msgBase.GetType();
            if (type == typeof(GameMsg_S2C_GetActivenessDataRes))
            {
                // Clearing first keeps repeated replies from stacking duplicate entries or making
                // the dictionary Add calls throw.
                ClearActiveness();
                // 创建活跃度条目列表
                InitItemsViewList();
                // 创建活跃度奖励列表
                InitRewardsViewList();

                if (m_CurrentScoreLabel != null && m_ProgressSprite != null && m_RewardLineObj != null)
                {
                    // 更新当日活跃度
                    m_CurrentScoreLabel.text = ActivenessData.DayActiveness.ToString();
                    float progressLineWidth = m_RewardLineObj.transform.localScale.x;
                    // Worked example: with a line width of 400, a day score of 60 and a total of
                    // 150, the progress width is 400 * 60 / 150 = 160.
                    float progressWidth = progressLineWidth*ActivenessData.DayActiveness/ActivenessData.TotalActiveness;
                    if (m_CurrentScoreObj != null)
                    {
                        // With a progress width of 160, the marker is placed at x = 158, offset 2
                        // left of the progress end.
                        m_CurrentScoreObj.transform.localPosition = new Vector3(progressWidth - 2,
                            m_CurrentScoreObj.transform.localPosition.y,
                            m_CurrentScoreObj.transform.localPosition.z);

                        // With thresholds [30, 60, 100] and a score of 60, the marker hides
                        // because a chest already sits at that point.
                        if (m_MinActivenessList.Contains(ActivenessData.DayActiveness))
                        {
                            m_CurrentScoreObj.SetActive(false);
                        }
                        else
                        {
                            m_CurrentScoreObj.SetActive(true);
                        }
                    }

                    if (ActivenessData.DayActiveness != 0)
                    {
                        m_ProgressSprite.gameObject.SetActive(true);
                        Vector3 nowSize = m_ProgressSprite.cachedTransform.localScale;
                        // With a progress width of 160, the bar scale becomes 154; at a score of
                        // zero the bar is hidden instead.
                        nowSize.x = progressWidth - 6;
                        m_ProgressSprite.cachedTransform.localScale = nowSize;
                    }
                    else
                    {
                        m_ProgressSprite.gameObject.SetActive(false);
                    }
                }
                else
                {
                    Debug.LogError("CurrentScoreLabel or ProgressSprite or RewardLineObj can't be null !");
                }

                // The window is marked ready only after the lists and the progress bar have been
                // built.
                ReadyShow = true;
                
            }
            else if (type == typeof(GameMsg_S2C_GetActivenessRewardRes))
            {
                GameMsg_S2C_GetActivenessRewardRes msg = (GameMsg_S2C_GetActivenessRewardRes) msgBase;
                // A reply carrying an error string changes nothing and shows nothing.
                if (string.IsNullOrEmpty(msg.Error))
                {
                    // 更新奖励显示
                    UpdateReward(msg.Index);

                    // 弹窗显示领取了的活跃度奖励
                    ActivenessRewardInfo rewardInfo = ActivenessData.GetRewardByIndex(msg.Index);
                    var param = new PrideLor.Client.Logic.Reward.RewardWndParam();
                    param.m_type = PrideLor.Client.Logic.Reward.RewardWndType.ActivenessReceiveReward;
                    param.m_str = SystemTips.GetTipsContent("Activeness_RewardDetail_Title");

                    param.SetReward(rewardInfo.RewardElemList);
                    param.AddMoney(Common.Money_Type.GoldCoin, rewardInfo.Money);
                    param.AddMoney(Common.Money_Type.MBbind, rewardInfo.BindMCoin);
                    param.m_ReservedData = rewardInfo.MinActiveness.ToString();
                    UIMgr.ShowUISync(UIFlag.ui_reward, param);
                }
            }
            else
            {
                Debug.LogError("ActivenessUI net event type is invalid !");
            }
        }
        else
        {
            Debug.LogError("ActivenessUI net event GameMsgBase is null !! ");
        }
    }

    private void EnterLobby()
    {
        UIMgr.ShowUISync(UIFlag.ui_lobby, null, this.UIID);
    }

    private void EnterLantern()
    {
        if (CommonValue.s_PackageType == Package_Type.New)
        {
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("UpdateResource_DownTips", string.Empty, CommonValue.PackageSize), PAutoUpdateLogic.DownloadPackage);
        }
        else if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.MagicLamp))
        {
            GameMsg_C2S_RequestLanternBaseInfo msg = new GameMsg_C2S_RequestLanternBaseInfo
            {
                m_nPhoneOS = (byte)CommonValue.PhoneOS
            };
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_PrepareEnterLanternLobby);
        }
        else
        {
            var strContent = SystemTips.GetTipsContent("LanternNotOpen");
            TipsBoxMgr.ShowOKTipsBox(strContent);
        }
    }

    /// <summary>
    /// Hides this window and then, only if the current scene is a WorldScene, enters the amusement
    /// hall; otherwise the window is simply hidden.
    /// </summary>
    private void OnActiveShare()
    {
        // 关闭当前界面
        UIMgr.HideUI(UIID);

        // 获取世界场景    
        SceneBehaviourBase sbBase = CommonLogicData.CurrentSceneBehaviour;
        if (sbBase != null)
        {
            WorldScene world = sbBase.CurScene as WorldScene;
            if (world != null)
            {
                // 进入娱乐大会
                world.EnterBuilding(UIFlag.ui_amusementhall);
            }
        }
    }

    private void EnterMagicArr()
    {
        // When the MagicArray function switch is off, nothing happens and no tip is shown.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.MagicArray))
        {
            UIMgr.HideUI(UIFlag.ui_welfare);
            // The welfare window is hidden and this one closed before the config request is sent.
            UIMgr.CloseUI(this);

            GameMsg_C2S_RequestMagicArrayConfig msg = new GameMsg_C2S_RequestMagicArrayConfig();
            NetworkMgr.SendMsg(msg);

            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SyncMagicArrayConfig);
        }
    }

    /// <summary>
    /// 创建并显示活跃度奖励宝箱
    /// </summary>
    private void InitRewardsViewList()
    {
        // Needs the chest template, the progress line and the chest parent; if any is missing, no
        // chests are made.
        if (m_RewardItemObj != null && m_RewardLineObj != null && m_RewardsListObj != null)
        {
            List<ActivenessRewardInfo> rewardInfoList = ActivenessData.GetActivenessRewardsList();
            float progressLineWidth = m_RewardLineObj.transform.localScale.x;
            for (int i = 0; i < rewardInfoList.Count; ++i)
            {
                ActivenessRewardInfo rewardInfo = rewardInfoList[i];
                // The threshold is recorded before the chest is instantiated, so it counts for the
                // marker check even if the chest is later discarded.
                m_MinActivenessList.Add(rewardInfo.MinActiveness);
                // There is no clearing here; the data reply handler clears the old entries before
                // this list is rebuilt.
                GameObject itemObj = (GameObject)Instantiate(m_RewardItemObj);
                if (itemObj != null)
                {
                    itemObj.name = "RewardItem" + (i + 1);
                    itemObj.transform.parent = m_RewardsListObj.transform;
                    itemObj.SetActive(true);
                    // Worked example: with a line width of 400, a threshold of 100 and a total of
                    // 150, the chest sits at x of about 266.7.
                    itemObj.transform.localPosition = new Vector3(progressLineWidth * rewardInfo.MinActiveness / ActivenessData.TotalActiveness, 0, 0);
                    // Setting the parent keeps the world transform, so the template's local scale
                    // is copied back afterwards.
                    itemObj.transform.localScale = m_RewardItemObj.transform.localScale;
                    ActivenessReward activenessReward = itemObj.GetComponent<ActivenessReward>();
                    if (activenessReward != null)
                    {
                        activenessReward.RewardInfo = rewardInfo;
                        activenessReward.ActivenessViewCtrl = this;
                        // Called only after RewardInfo and the controller are set, because
                        // UpdateView reads RewardInfo.
                        activenessReward.UpdateView();
                        GlobalFunc.SetFont(activenessReward.gameObject);

                        // 进行控制器的一对一映射关系
                        m_RewardCtrlsDic.Add(rewardInfo.Index, activenessReward);
                    }
                    else
                    {
                        // A clone without an ActivenessReward component is discarded and no
                        // mapping is recorded for it.
                        Destroy(itemObj);
                    }
                }
            }
        }
        else
        {
            Debug.LogError("ActivenessUI InitRewardsViewList Null Error !");
        }
    }

    /// <summary>
    /// 创建并显示活跃度条目列表
    /// </summary>
    private void InitItemsViewList()
    {
        if (m_ActivenessItemObj != null && m_ItemsListGrid != null && m_ItemsListDragPanel != null)
        {
            List<ActivenessItemInfo> itemList = ActivenessData.GetActivenessItemsList();
            for (int i = 0; i < itemList.Count; ++i)
            {
                ActivenessItemInfo itemInfo = itemList[i];

                GameObject itemObj = (GameObject) Instantiate(m_ActivenessItemObj);
                if (itemObj != null)
                {
                    ActivenessItem item = itemObj.GetComponent<ActivenessItem>();
                    if (item != null)
                    {
                        itemObj.name = "ActivenessItem" + (i + 1);
                        itemObj.transform.parent = m_ItemsListGrid.transform;
                        itemObj.SetActive(true);
                        // Position and scale are reset after reparenting; the grid lays out the
                        // final positions.
                        itemObj.transform.localPosition = Vector3.zero;
                        itemObj.transform.localScale = Vector3.one;

                        item.ActivenessItemInfo = itemInfo;
                        item.ActivenessViewCtrl = this;
                        // The drag panel is handed to the item so that dragging on it scrolls the
                        // list.
                        item.SetDragPanel(m_ItemsListDragPanel);
                        item.UpdateView();

                        GlobalFunc.SetFont(item.gameObject);

                        // 进行控制器的一对一映射关系
                        m_ItemCtrlsDic.Add(itemInfo.Condition, item);
                    }
                    else
                    {
                        Destroy(itemObj);
                    }
                }
            }

            // Asks the grid to lay out all the newly added children together.
            m_ItemsListGrid.repositionNow = true;
        }
        else
        {
            Debug.LogError("ActivenessUI InitItemsViewList Null Error !");
        }
    }

    private void Start()
    {
        // Both the data reply and the claim reply go to the same handler, which tells them apart
        // by type.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetActivenessDataRes, HandleNetEvent);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetActivenessRewardRes, HandleNetEvent);
    }

    /// <summary>
    /// 领取奖励时更新宝箱显示
    /// </summary>
    private void UpdateReward(ushort index)
    {
        // A claim reply for an index with no spawned chest only logs an error.
        if (m_RewardCtrlsDic.ContainsKey(index))
        {
            ActivenessReward activenessReward = m_RewardCtrlsDic[index];
            activenessReward.UpdateView();
        }
        else
        {
            Debug.LogError("Update Reward Error : invalid index !");
        }
    }

    #endregion

	
}
