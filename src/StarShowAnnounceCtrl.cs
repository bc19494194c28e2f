/*
 * Drives a two-tab announcement panel, with an official list and the player's own list. Server
 * replies registered in Start either rebuild a tab or show a tip whose key ends in the reply's
 * result code. Each rebuild reads StarShowData, adds or removes a synthetic guide entry at index 0
 * to match the tutorial state, and refills a pooled item cache. m_IsShowOffice records which tab
 * was built last, and m_OnUpdate gathers the my-tab items' per-frame callbacks, which are cleared
 * on every rebuild. The detail panel and list items call back in through the public methods to run
 * the execute-success path and to show, retarget or finish guide steps.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Network;
using PrideLor.Client.Data.StarShow;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Common.Messengers;
public class StarShowAnnounceCtrl : StarShowTableBase
{
    [SerializeField]
    private GameObject m_GoOfficeAnnouncePrefab;
    [SerializeField]
    private GameObject m_GoMyAnnouncePrefab;

    [SerializeField]
    private GameObject m_GoOffice;
    [SerializeField]
    private GameObject m_GoMy;
    [SerializeField]
    private GameObject m_GoFree;
    [SerializeField]
    private GameObject m_GoMyAnnTips;
    [SerializeField]
    private UILabel m_LblLeftReceive;
    [SerializeField]
    private UILabel m_LblPassport;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;
    [SerializeField]
    private UISimpleGrid m_OfficeAnnounceGrid;
    [SerializeField]
    private UISimpleGrid m_MyAnnounceGrid;
    [SerializeField]
    private UICheckboxExtern m_OfficeCheck;

    [SerializeField]
    private StarShowAnnounceDetailCtrl m_Detail;
    [SerializeField]
    private StarShowGuideMgr m_StarShowGuideMgr;

    [SerializeField]
    private Transform m_PanelTL;
    [SerializeField]
    private Transform m_PanelBR;

    [SerializeField]
    private StarShowCtrl mCtrl;

    public Transform PanelTL { get { return m_PanelTL; } }
    public Transform PanelBR { get { return m_PanelBR; } }

    /// <summary>
    /// Each pool is created on the first rebuild of its tab and only reset on later rebuilds, so
    /// item instances are reused.
    /// </summary>
    DragpanelItemCache<StarShowOfficeAnnounceItem> m_OfficeItemCache;
    DragpanelItemCache<StarShowMyAnnounceItem> m_MyItemCache;
    /// <summary>
    /// Set by whichever tab rebuild last ran to completion, and read by OnSyncRefresh to decide
    /// whether a server sync needs a redraw.
    /// </summary>
    bool m_IsShowOffice = false;
    /// <summary>
    /// Multicast of the my-tab items' OnUpdate, invoked from Update; OnTabOffice sets it to null
    /// because office items are never subscribed.
    /// </summary>
    Callback<float> m_OnUpdate;
    // Use this for initialization
    void Start()
    {
        // Each reply type has one handler, and several of them rebuild a tab, so a reply redraws
        // the list whenever it arrives.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_AnnouncementsList, OnGetAnnouncementsList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetMyAnnouncementRes, OnGetMyAnnouncementRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_ExecuteRes, OnExecuteRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_QuickFinishRes, OnQuickFinishRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetAnnRewardsRes, OnGetAnnRewardsRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_RefreshFailed, OnRefreshFailed);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SyncRefresh, OnSyncRefresh);
    }
    void OnSyncRefresh(GameMsgBase Msg)
    {
        // Only the office tab is rebuilt for a sync; while the my tab is shown the message has no
        // effect.
        if (m_IsShowOffice)
        {
            OnTabOffice();
        }
    }
    void ShowMyAnnTips(bool isShow)
    {
        if (m_GoMyAnnTips != null)
        {
            m_GoMyAnnTips.SetActive(isShow);
        }
    }
    void OnRefreshFailed(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_RefreshFailed msg = Msg as GameMsg_S2C_StarShow_RefreshFailed;
        if (msg != null)
        {
            // The tip key is the prefix plus the string form of the failure code, so each possible
            // code needs its own tip entry; the three result handlers below build their keys the
            // same way.
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_RefreshFail_" + msg.m_FailedRes), null);
        }
    }
    void OnGetAnnRewardsRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_GetAnnRewardsRes msg = Msg as GameMsg_S2C_StarShow_GetAnnRewardsRes;
        if (msg != null)
        {
            // A successful claim rebuilds the my tab, which also re-reads CanAward for the award
            // hint.
            if (msg.m_AnnRewardsRes == StarShowGetAnnRewardsRes.Success)
            {
                OnTabMy();
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_GetAnnRewardsFail_" + msg.m_AnnRewardsRes), null);
            }
        }
    }
    void OnQuickFinishRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_QuickFinishRes msg = Msg as GameMsg_S2C_StarShow_QuickFinishRes;
        if (msg != null)
        {
            if (msg.m_QuickFinishRes == StarShowQuickFinishRes.Success)
            {
                OnTabMy();
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_QuickFinishFail_" + msg.m_QuickFinishRes), null);
            }
        }
    }
    void OnExecuteRes(GameMsgBase Msg)
    {
        GameMsg_S2C_StarShow_ExecuteRes msg = Msg as GameMsg_S2C_StarShow_ExecuteRes;
        if (msg != null)
        {
            if (msg.m_ExecuteRes == StarShowExecuteRes.Success)
            {
                // A successful execute takes the same path that the detail panel uses for the
                // guide entry.
                ExecuteAnnSuc();
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_ExecuteFail_" + msg.m_ExecuteRes), null);
            }
        }
    }
    /// <summary>
    /// Closes the detail panel, refreshes the passport label, completes the AnnExcute guide step
    /// and rebuilds the office tab. The my-tab hint is switched on regardless of CanAward, unlike
    /// in OnShow and OnTabMy.
    /// </summary>
    public void ExecuteAnnSuc()
    {
        if (m_Detail != null)
        {
            m_Detail.Hide();
        }
        if (m_LblPassport != null)
        {
            m_LblPassport.text = SystemTips.GetTipsContent("StarShow_PassportCount", null, StarShowData.GetPassportCount().ToString());
        }
        m_StarShowGuideMgr.FinishiGuide(StarShowGuideStep.AnnExcute);
        OnTabOffice();
        ShowMyAnnTips(true);
    }
    void Update()
    {
        if (m_OnUpdate != null)
        {
            // Passes the frame time in seconds to every my-tab item that OnTabMy subscribed.
            m_OnUpdate(Time.deltaTime);
        }
    }

    public override void OnShow(object data)
    {
        // Paired with the removal in OnHide, so the mall-close listener exists only while this tab
        // is shown.
        Messenger.AddListener("STAR_SHOW_MALL_CLOSE", OnCloseMall);
        ShowMyAnnTips(StarShowData.CanAward);
        if (m_OfficeCheck != null)
        {
            // If the checkbox is already checked, the office tab is built here. Otherwise this
            // method only switches the checkbox on and does not build the tab.
            if (m_OfficeCheck.isChecked)
            {
                OnTabOffice();
            }
            else
            {
                m_OfficeCheck.CheckedInstantly = true;
            }
        }
        if (m_LblPassport != null)
        {
            m_LblPassport.text = SystemTips.GetTipsContent("StarShow_PassportCount", null, StarShowData.GetPassportCount().ToString());
        }
    }
    public override void OnHide()
    {
        // Base hide runs first, and then the listener added in OnShow is removed.
        base.OnHide();
        Messenger.RemoveListener("STAR_SHOW_MALL_CLOSE", OnCloseMall);
    }
    public void ShowDetail(StarShowOfficeAnnounceInfo m_CurInfo)
    {
        if (m_Detail != null)
        {
            // Passing this lets the panel call ExecuteAnnSuc and the guide methods back.
            m_Detail.Show(m_CurInfo, this);
        }
    }
    /// <summary>
    /// Points the AnnChoose guide arrow at the given item transform and then shows the current
    /// guide; nothing happens if that step has no dock.
    /// </summary>
    public void ShowOfficeGuide(Transform trans)
    {
        if (m_StarShowGuideMgr != null)
        {
            FunctionGuideDock dock = m_StarShowGuideMgr.GetGuide(StarShowGuideStep.AnnChoose);
            if (dock != null)
            {
                dock.m_TransGuideArrow = trans;
                m_StarShowGuideMgr.ShowCurGuide();
            }
        }
    }
    /// <summary>
    /// Rebuilds the office list from StarShowData. If TryGetOfficeInfo returns null, only the tab
    /// visibility changes, and m_IsShowOffice and the list keep their previous state.
    /// </summary>
    void OnTabOffice()
    {
        m_OnUpdate = null;
        ShowOffice(true);
        StarShowOfficeAnnounce info = StarShowData.TryGetOfficeInfo();
        if (info != null)
        {
            // Read before the guide-manager calls below, and used later to decide whether a guide
            // entry belongs in the list.
            bool isGuide = StarShowData.IsGuidingOfficeAnn();
            if (m_StarShowGuideMgr != null)
            {
                // Arriving on this tab completes GotoMallTab. A mall guide already in progress is
                // shown again, and a my-announcement guide is stepped back to MyAnn because the
                // player has left that tab.
                if (StarShowData.CurGuideStep == StarShowGuideStep.GotoMallTab)
                {
                    m_StarShowGuideMgr.FinishiGuide(StarShowGuideStep.GotoMallTab);
                }
                else if (StarShowData.IsGuidingMall())
                {
                    m_StarShowGuideMgr.ShowCurGuide();
                }
                else if (StarShowData.IsGuidingMyAnn())
                {
                    m_StarShowGuideMgr.RevertGuide(StarShowGuideStep.MyAnn);
                }
            }
            m_IsShowOffice = true;
            RefreshExcuteCount();
            if (m_OfficeItemCache == null)
            {
                m_OfficeItemCache = new DragpanelItemCache<StarShowOfficeAnnounceItem>(m_GoOfficeAnnouncePrefab, m_OfficeAnnounceGrid, Vector3.zero, m_DragPanel);
            }
            else
            {
                m_OfficeItemCache.ResetCache();
            }
            // This reference is the info's own list, so the guide insert and remove below change
            // info.m_AnnounceList itself. A list created for a null field is not stored back.
            List<StarShowOfficeAnnounceInfo> list = info.m_AnnounceList;
            StarShowOfficeAnnounceInfo tempGuide = null;
            if (list != null && list.Count > 0)
            {
                tempGuide = list[0];
            }
            // During the office guide a fake entry must be at index 0. It is inserted only when
            // index 0 is not already a guide entry, so repeated rebuilds do not stack copies.
            // Outside the guide, a leftover guide entry is removed, and only index 0 is checked.
            if (isGuide)
            {
                if (tempGuide == null || !tempGuide.m_IsGuide)
                {
                    if (list == null)
                    {
                        list = new List<StarShowOfficeAnnounceInfo>();
                    }
                    tempGuide = new StarShowOfficeAnnounceInfo();
                    tempGuide.InitGuide();
                    list.Insert(0, tempGuide);
                }
            }
            else
            {
                if (tempGuide != null && tempGuide.m_IsGuide)
                {
                    list.Remove(tempGuide);
                }
            }
            if (list != null)
            {
                StarShowOfficeAnnounceItem item = null;
                // Items are taken from the pool in list order, one per entry; an entry is skipped
                // when OccupyItem returns null.
                for (int i = 0; i < list.Count; i++)
                {
                    item = m_OfficeItemCache.OccupyItem();
                    if (item != null)
                    {
                        item.Show(list[i], this);
                    }
                }
            }
            if (m_GoFree != null)
            {
                m_GoFree.SetActive(info.m_HasFreeRefresh);
            }
            if (m_DragPanel != null)
            {
                // Resets the scroll position so the refilled grid is shown from its start.
                m_DragPanel.ResetPosition();
            }
        }
    }
    void RefreshExcuteCount()
    {
        if (m_LblLeftReceive != null)
        {
            // The template is filled with the current count and then the maximum, for example 2
            // and 5.
            m_LblLeftReceive.text = SystemTips.GetTipsContent("StarShow_AnnCount", null, StarShowData.CurExcuteCount.ToString(), StarShowData.MaxExcuteCount.ToString());
        }
    }
    /// <summary>
    /// Rebuilds the my tab from StarShowData.TryGetMyInfo. If that returns null, only the award
    /// hint and the tab visibility change, and m_OnUpdate keeps its previous subscribers.
    /// </summary>
    public void OnTabMy()
    {
        ShowMyAnnTips(StarShowData.CanAward);
        ShowOffice(false);
        List<StarShowMyAnnounceInfo> list = StarShowData.TryGetMyInfo();
        if (list != null)
        {
            StarShowMyAnnounceInfo tempGuide = null;
            if (list != null && list.Count > 0)
            {
                tempGuide = list[0];
            }
            // Uses the same index-0 guide-entry rule as the office tab, but follows the MyAnn
            // guide.
            if (StarShowData.IsGuidingMyAnn())
            {
                if (tempGuide == null || !tempGuide.m_IsGuide)
                {
                    tempGuide = new StarShowMyAnnounceInfo();
                    tempGuide.InitGuide();
                    if (list == null)
                    {
                        list = new List<StarShowMyAnnounceInfo>();
                    }
                    list.Insert(0, tempGuide);
                }
            }
            else
            {
                if (tempGuide != null && tempGuide.m_IsGuide)
                {
                    list.Remove(tempGuide);
                }
            }
            // Opening this tab completes MyAnn. An active mall guide is stepped back to
            // GotoMallTab, so the next OnTabOffice completes that step again.
            if (m_StarShowGuideMgr != null)
            {
                m_StarShowGuideMgr.FinishiGuide(StarShowGuideStep.MyAnn);
                if (StarShowData.IsGuidingMall())
                {
                    m_StarShowGuideMgr.RevertGuide(StarShowGuideStep.GotoMallTab);
                }
            }
            m_IsShowOffice = false;
            RefreshExcuteCount();
            if (m_MyItemCache == null)
            {
                m_MyItemCache = new DragpanelItemCache<StarShowMyAnnounceItem>(m_GoMyAnnouncePrefab, m_MyAnnounceGrid, Vector3.zero, m_DragPanel);
            }
            else
            {
                m_MyItemCache.ResetCache();
            }
            // Cleared before resubscribing, so each occupied item is subscribed exactly once per
            // rebuild.
            m_OnUpdate = null;
            StarShowMyAnnounceItem item = null;
            for (int i = 0; i < list.Count; i++)
            {
                item = m_MyItemCache.OccupyItem();
                if (item != null)
                {
                    item.Show(list[i], this);
                    m_OnUpdate += item.OnUpdate;
                }
            }
            if (m_DragPanel != null)
            {
                m_DragPanel.ResetPosition();
            }
        }
    }
    /// <summary>
    /// Switches both containers and both grids together, so only the chosen tab's objects stay
    /// active.
    /// </summary>
    void ShowOffice(bool isOffice)
    {
        if (m_GoOffice != null)
        {
            m_GoOffice.SetActive(isOffice);
        }
        if (m_GoMy != null)
        {
            m_GoMy.SetActive(!isOffice);
        }
        if (m_OfficeAnnounceGrid != null)
        {
            m_OfficeAnnounceGrid.gameObject.SetActive(isOffice);
        }
        if (m_MyAnnounceGrid != null)
        {
            m_MyAnnounceGrid.gameObject.SetActive(!isOffice);
        }
    }
    /// <summary>
    /// Checking the office tab rebuilds it from local data.
    /// </summary>
    void OnCheckOffice(bool isCheck)
    {
        if (isCheck)
        {
            OnTabOffice();
        }
    }
    void OnCheckMy(bool isCheck)
    {
        if (isCheck)
        {
            // Checking the my tab only sends a request; the tab is drawn when
            // OnGetMyAnnouncementRes calls OnTabMy.
            StarShowData.SendMyInfoMsg();
        }
    }
    void OnClickMall()
    {
        UIMgr.ShowUISync(UIFlag.ui_starshow_mall, mCtrl.UIID, null);
    }
    //刷新报告
    void OnClicksRefresh()
    {
        // QueryWhetherNeedCharge is handed to TryRefresh as its callback; when invoked, it offers
        // a recharge in a yes/no box.
        StarShowData.TryRefresh(QueryWhetherNeedCharge);
    }
    private void QueryWhetherNeedCharge()
    {
        string msg = SystemTips.GetTipsContent("Goods_AskForCharge");
        string rechargeText = SystemTips.GetTipsContent("All_Recharge");
        TipsBoxMgr.ShowYesNoTipsBox(msg, rechargeText, AskForCharge,null);
    }
    private void AskForCharge()
    {
        // Recharge is requested only when both the function switch and the system setting allow
        // it; otherwise a not-open tip is shown.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.Recharge) && SystemSetting.IsOpenCharge())
        {
            MainLogic.RequestRecharge();
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recharge_RechargeNotOpen"), null);
        }
    }

    /// <summary>
    /// Both list replies ignore the message body; the rebuilds read their data from StarShowData.
    /// </summary>
    void OnGetAnnouncementsList(GameMsgBase Msg)
    {
        OnTabOffice();
    }
    void OnGetMyAnnouncementRes(GameMsgBase Msg)
    {
        OnTabMy();
    }
    /// <summary>
    /// The step is finished only when its arrow currently points at trans, so an item that isn't
    /// the guided one cannot finish it.
    /// </summary>
    public void FinishGuide(StarShowGuideStep step, Transform trans)
    {
        if (m_StarShowGuideMgr != null)
        {
            FunctionGuideDock dock = m_StarShowGuideMgr.GetGuide(step);
            if (dock != null && dock.m_TransGuideArrow == trans)
            {
                m_StarShowGuideMgr.FinishiGuide(step);
            }
        }
    }
    /// <summary>
    /// Finishes the step without checking the arrow target.
    /// </summary>
    public void FinishGuide(StarShowGuideStep step)
    {
        if (m_StarShowGuideMgr != null)
        {
            m_StarShowGuideMgr.FinishiGuide(step);
        }
    }
    /// <summary>
    /// Retargets the step's arrow without showing the guide.
    /// </summary>
    public void SetGuideTrans(StarShowGuideStep step, Transform trans)
    {
        if (m_StarShowGuideMgr != null)
        {
            FunctionGuideDock dock = m_StarShowGuideMgr.GetGuide(step);
            if (dock != null)
            {
                dock.m_TransGuideArrow = trans;
            }
        }
    }
    public void ShowGuide(StarShowGuideStep step)
    {
        // Steps other than the current one are ignored.
        if (step == StarShowData.CurGuideStep)
        {
            if (m_StarShowGuideMgr != null)
            {
                m_StarShowGuideMgr.ShowCurGuide();
            }
        }
    }

    void OnCloseMall()
    {
        // Closing the mall while the guide is at MallOpen shows that guide step again on this tab.
        if (m_StarShowGuideMgr != null && StarShowData.CurGuideStep == StarShowGuideStep.MallOpen)
        {
            m_StarShowGuideMgr.ShowCurGuide();
        }
    }
}
