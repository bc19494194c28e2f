/*
 * Runs the star-show menu window: it shows only the tabs listed in the window parameter, and
 * switching tab updates the scene, the tab buttons, the content tables, the guide and the help
 * buttons together. Start builds the table and tab-handler dictionaries and registers network
 * handlers once. OnShowWnd and OnRefreshWnd both go through _InitWnd, which reapplies tip badges,
 * guide state and the first tab. Clicking Headline, Announce or Moment switches at once; clicking
 * Agent only sends a request, and the switch happens when the agent response arrives. m_CurTabType
 * is the shared state that tells SwitchTab which table to hide, and OnHideWnd resets it to None.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.CatTreasure;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Network;

public class StarShowCtrl : UIMenuWnd
{
    [SerializeField] StarShowTabItem[] m_Tabs;
    [SerializeField] UIGrid m_GridTab;
    /// <summary>
    /// Content panels, keyed by their own TabType in BuildTableDic; two panels with the same
    /// TabType make Dictionary.Add throw.
    /// </summary>
    [SerializeField] StarShowTableBase[] m_Tables;
    /// <summary>
    /// Objects deactivated each time _InitWnd runs with a parameter, before the first tab is
    /// chosen.
    /// </summary>
    [SerializeField] GameObject[] m_HideOnInit;
    [SerializeField] GameObject m_GoBg;
    [SerializeField] StarShowGuideMgr m_StarShowGuideMgr;
    [SerializeField] StarShowHelpBtn[] m_HelpBtn;
    [SerializeField] Glob_HelpCtrl m_HelpCtrl;
    [SerializeField] Transform m_CloseStarShowDock;

    /// <summary>
    /// Built once in Start; it stays null when m_Tables is null, and SwitchTab then skips hiding
    /// and showing tables.
    /// </summary>
    private Dictionary<StarShowTabType, StarShowTableBase> m_TableDic;
    /// <summary>
    /// Maps a tab type to the action run when that tab is picked; a type with no entry makes
    /// OnCheckTab do nothing.
    /// </summary>
    private Dictionary<StarShowTabType, Callback> m_TableHandleDic;
    /// <summary>
    /// Tab currently shown, or None. SwitchTab reads it to find the table to hide before it
    /// overwrites it.
    /// </summary>
    private StarShowTabType m_CurTabType = StarShowTabType.None;
    /// <summary>
    /// Kept from the last show when the window data or its ExData is null; ExData of another type
    /// casts to null, and _InitWnd then skips tab setup.
    /// </summary>
    private StarShowParam m_Param = null;
    /// <summary>
    /// Looked up again on every show; it stays null when the current scene has no StarShowScene.
    /// </summary>
    private StarShowScene m_SceneCtrl;

    /// <summary>
    /// Pairs a tab type with its help object; RefreshHelpBtn makes only the one for the current tab
    /// visible.
    /// </summary>
    [System.Serializable]
    class StarShowHelpBtn
    {
        [SerializeField] StarShowTabType m_TabType;
        [SerializeField] GameObject m_GoHelp;

        public StarShowTabType TabType
        {
            get{ return m_TabType; }
        }

        public bool IsShow
        {
            set
            {
                if (m_GoHelp != null)
                {
                    m_GoHelp.SetActive(value);
                }
            }
        }
    }

    public override UIFlag UIID 
    {
        get {return UIFlag.ui_starshow;}
    }

    /// <summary>
    /// The dictionaries and network handlers are set up here once, for the lifetime of the
    /// component.
    /// </summary>
    void Start()
    {
        BuildTableDic();
        RegistTableHandle();
        RegistMsg();
    }

    public override void OnShowWnd(WndData wndData)
    {
        SceneBehaviourBase sceneBehaviour = CommonLogicData.CurrentSceneBehaviour;
        if(sceneBehaviour != null)
        {
            m_SceneCtrl = sceneBehaviour.GetComponent<StarShowScene>();
        }
        if(wndData != null && wndData.ExData != null)
        {
            m_Param = wndData.ExData as StarShowParam;
        }
        _InitWnd();
        // Added on every show and removed in OnHideWnd, so show and hide calls must stay paired.
        Messenger.AddListener("NewGudie_OnCloseStarShow", ShowGuideDialog);
        Messenger.AddListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        base.OnShowWnd(wndData);
    }
    void _InitWnd()
    {
        // Tip badges are refreshed first; when a guide is running, the guide dictionary is rebuilt
        // and its current step redrawn.
        RefreshTips();
        if (m_StarShowGuideMgr != null)
        {
            m_StarShowGuideMgr.AddHideGuideDialogListener();
            if(StarShowData.IsGuiding())
            {
                m_StarShowGuideMgr.BuildeDic();
                m_StarShowGuideMgr.ShowCurGuide();
            }
        }
        if(m_Param != null)
        {
            if(NeedShowNewGuide())
            {
                Messenger<uint>.Broadcast ("QuestFunction", 38u);
            }
            // On a first show m_CurTabType is None, so FirstShowType is used; on a refresh while
            // Moment is shown, initTab is Moment and the user stays on that tab.
            StarShowTabType initTab = m_CurTabType == StarShowTabType.None ? 
                                    m_Param.FirstShowType : m_CurTabType;
            HideAll ();
            // Cleared so the OnCheckTab call inside InitTab sees a change and runs the handler
            // even when initTab equals the tab already shown.
            m_CurTabType = StarShowTabType.None;
            InitTab(m_Param.AllTypes, initTab);
            if (m_GoBg != null)
            {
                // The plain background is shown only when the parameter says no scene is shown.
                m_GoBg.SetActive (!m_Param.m_IsShowScene);
            }
        }
    }

    public override void OnHideWnd ()
    {
        Messenger.RemoveListener("NewGudie_OnCloseStarShow", ShowGuideDialog);
        Messenger.RemoveListener("NewGuide_ShowGuideArrow", ShowNewGuideArrow);
        base.OnHideWnd ();
        if (m_StarShowGuideMgr != null)
        {
            m_StarShowGuideMgr.RemoveHideGuideDialogListener();
        }
        // Reset so the next show starts again from FirstShowType.
        m_CurTabType = StarShowTabType.None;
    }

    public override void OnRefreshWnd ()
    {
        _InitWnd();
        base.OnRefreshWnd ();
    }

    /// <summary>
    /// Does nothing when tabType is already current or has no handler; for Agent the handler sends
    /// a request and does not switch.
    /// </summary>
    public void OnCheckTab(StarShowTabType tabType)
    {
        if(m_CurTabType != tabType)
        {
            if(m_TableHandleDic != null && m_TableHandleDic.ContainsKey(tabType))
            {
                m_TableHandleDic[tabType]();
            }
        }

    }

    /// <summary>
    /// Updates every tab item of that type, not just the first one.
    /// </summary>
    public void RefreshTabTips(StarShowTabType tabType, bool isShow)
    {
        StarShowTabItem tabItem = null;
        for(int i = 0; i < m_Tabs.Length; i++)
        {
            tabItem = m_Tabs[i];
            if(tabItem != null && tabItem.TabType == tabType)
            {
                tabItem.SetTips(isShow);
            }
        }
    }

    void BuildTableDic()
    {
        if(m_Tables != null)
        {
            StarShowTableBase table = null;
            m_TableDic = new Dictionary<StarShowTabType, StarShowTableBase>();
            for(int i = 0; i < m_Tables.Length; i++)
            {
                table = m_Tables[i];
                if(table != null)
                {
                    m_TableDic.Add(table.TabType, table);
                }
            }
        }
    }

    void HideAll()
    {
        if(m_HideOnInit != null)
        {
            GameObject go = null;
            for(int i = 0; i < m_HideOnInit.Length; i++)
            {
                go = m_HideOnInit[i];
                if(go != null)
                {
                    go.SetActive (false);
                }
            }
        }
    }

    /// <summary>
    /// Agent maps to StarShowData.SendAgentMsg, so the actual switch to Agent happens later in
    /// OnGetAgentInfoRes.
    /// </summary>
    void RegistTableHandle()
    {
        m_TableHandleDic = new Dictionary<StarShowTabType, Callback>();
        m_TableHandleDic.Add(StarShowTabType.Headline, OnCheckHeadLine);
        m_TableHandleDic.Add(StarShowTabType.Agent, StarShowData.SendAgentMsg);
        m_TableHandleDic.Add(StarShowTabType.Announce, OnCheckAnnounce);
        m_TableHandleDic.Add(StarShowTabType.Moment, OnCheckMoment);
    }

    void OnCheckAnnounce()
    {
        SwitchTab(StarShowTabType.Announce, null);
    }

    void OnCheckHeadLine()
    {
        SwitchTab(StarShowTabType.Headline, null);
    }

    void OnCheckMoment()
    {
        // The Moment table receives the friend info list as its OnShow data.
        SwitchTab(StarShowTabType.Moment, StarShowData.GetFriendInfoList());
    }

        #region switch tab
    /// <summary>
    /// AllTypes must be non-null because the List constructor rejects null. Tabs not in the list
    /// are deactivated and the grid is repositioned after the changes, then the first tab is
    /// selected through OnCheckTab.
    /// </summary>
    void InitTab(StarShowTabType[] showTypeArr, StarShowTabType initType)
    {
        List<StarShowTabType> showList = new List<StarShowTabType>(showTypeArr);
        if(m_Tabs != null)
        {
            StarShowTabItem tabItem = null;
            for(int i = 0; i < m_Tabs.Length; i++)
            {
                tabItem = m_Tabs[i];
                if(tabItem != null)
                {
                    tabItem.gameObject.SetActive(showList.Contains(tabItem.TabType));
                }
            }
            if(m_GridTab != null)
            {
                m_GridTab.Reposition();
            }
        }
        OnCheckTab(initType);
    }

    /// <summary>
    /// Order matters: the scene and tab visuals change first, the old table gets OnHide and is
    /// deactivated, and the new table is activated before OnShow(data). m_CurTabType is updated
    /// last because the hide step reads the old value.
    /// </summary>
    void SwitchTab(StarShowTabType tabType, object data)
    {
        if(m_SceneCtrl != null)
        {
            m_SceneCtrl.SwitchTab(tabType);
        }
        if(m_Tabs != null)
        {
            StarShowTabItem tabItem = null;
            for(int i = 0; i < m_Tabs.Length; i++)
            {
                tabItem = m_Tabs[i];
                if(tabItem != null)
                {
                    tabItem.SetState(tabType == tabItem.TabType);
                }
            }
        }
        if(m_TableDic != null)
        {
            StarShowTableBase table = null;
            // When tabType equals the current tab, as when a headline response arrives while
            // Headline is shown, the same table is hidden and shown again with the new data.
            if(m_TableDic.ContainsKey(m_CurTabType))
            {
                table = m_TableDic[m_CurTabType];
                if(table != null)
                {
                    table.OnHide();
                    table.gameObject.SetActive (false);
                }
            }
            if(m_TableDic.ContainsKey(tabType))
            {
                table = m_TableDic[tabType];
                if(table != null)
                {
                    table.gameObject.SetActive (true);
                    table.OnShow(data);
                }
            }
        }
        if (m_StarShowGuideMgr != null)
        {
            m_StarShowGuideMgr.SwitchTab(tabType);
        }
        RefreshHelpBtn(tabType);
        m_CurTabType = tabType;
    }

    /// <summary>
    /// Every help object is hidden first, then the last one in the array whose type matches is
    /// shown; if none matches, all stay hidden.
    /// </summary>
    void RefreshHelpBtn(StarShowTabType tabType)
    {
        if(m_HelpBtn != null)
        {
            StarShowHelpBtn help = null;
            StarShowHelpBtn cur = null;
            for(int i = 0; i < m_HelpBtn.Length; i++)
            {
                help = m_HelpBtn[i];
                if(help != null)
                {
                    help.IsShow = false;
                    if(help.TabType == tabType)
                    {
                        cur = help;
                    }
                }
            }
            if(cur != null)
            {
                cur.IsShow = true;
            }
        }
    }
    #endregion  

    /// <summary>
    /// Uses the same rules as the network refreshers: Announce shows when CanAward is set, Moment
    /// when HasInvited or CanReceive is set, and every other tab is cleared. It reads m_Tabs
    /// without a null check.
    /// </summary>
    void RefreshTips()
    {
        StarShowTabItem tabItem = null;
        StarShowTabType tabType = StarShowTabType.None;
        for(int i = 0; i < m_Tabs.Length; i++)
        {
            tabItem = m_Tabs[i];
            if(tabItem != null)
            {
                tabType = tabItem.TabType;
                if(tabType == StarShowTabType.Announce)
                {
                    tabItem.SetTips(StarShowData.CanAward);
                }
                else if(tabType == StarShowTabType.Moment)
                {
                    tabItem.SetTips(StarShowData.HasInvited || StarShowData.CanReceive);
                }
                else
                {
                    tabItem.SetTips(false);
                }
            }
        }
    }

    #region callback
    void OnClickClose()
    {
        StarShowData.QuitStarShow(m_Param);
    }

    void OnClickHelp()
    {
        if(m_HelpCtrl != null)
        {
            // The help text is chosen by the tab that is currently shown.
            m_HelpCtrl.SetHelp(null, StarShowData.GetHelpString(m_CurTabType));
            m_HelpCtrl.Show ();
        }
    }
    #endregion

    #region net
    /// <summary>
    /// Announcement-related responses refresh the Announce badge, invite and friend responses
    /// refresh the Moment badge, and the agent and headline responses switch tabs.
    /// </summary>
    void RegistMsg()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetAgentInfoRes, OnGetAgentInfoRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetHeadlineInfoRes, OnGetHeadlineInfoRes);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetMyAnnouncementRes, RefreshAnnTips);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_QuickFinishRes, RefreshAnnTips);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_GetAnnRewardsRes, RefreshAnnTips);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_InviteRefusedRes, RefreshMomentTips);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_ReceiveRes, RefreshMomentTips);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_ReceiveAllRes, RefreshMomentTips);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_InviteAcceptedRes, RefreshMomentTips);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_UpdateFriendData, RefreshMomentTips);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_InviteRefusedRes, RefreshMomentTips);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_SyncRefresh, RefreshMomentTips);
    }

    void RefreshAnnTips(GameMsgBase Msg)
    {
        RefreshTabTips(StarShowTabType.Announce, StarShowData.CanAward);
    }

    void RefreshMomentTips(GameMsgBase Msg)
    {
        RefreshTabTips(StarShowTabType.Moment, 
                       StarShowData.HasInvited || StarShowData.CanReceive);
    }

    void OnGetHeadlineInfoRes(GameMsgBase Msg)
    {
        // Switches to Headline with null data whichever tab is currently shown.
        SwitchTab(StarShowTabType.Headline, null);
    }

    void OnGetAgentInfoRes(GameMsgBase Msg)
    {
        // The Agent table receives the raw response message as its OnShow data.
        SwitchTab(StarShowTabType.Agent, Msg);
    }

    void ShowGuideDialog()
    {
        // Runs only during an unfinished new-function guide step with a current quest guide, whose
        // end NPC image is sent with the introduction text.
        if(NeedShowNewGuide() && NewGuideData.m_CurQuestDocGuide != null)
        {
            string conent = SystemTips.GetTipsContent("StarShowGuide_Introduction");
            Messenger<string, string>.Broadcast("NewGuide_ShowGuideDialog", 
                                                NewGuideData.m_CurQuestDocGuide.GuideEndNPCImage, 
                                                conent);
        }
    }

    void ShowNewGuideArrow()
    {
        // Runs only when the guide quest state is 4. It puts a downward arrow on the close-button
        // dock and marks that the cat treasure guide should be shown.
        if(NeedShowNewGuide() && NewGuideData.m_GuideQuestState == 4)
        {
            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow (m_CloseStarShowDock, GuideArrowDir.DOWN);
            CatTreasureData.m_NeedShowGuide = true;
        }
    }

    /// <summary>
    /// True only while the current guide step is GuideNewFunction and that step is not complete.
    /// </summary>
    bool NeedShowNewGuide()
    {
        if(!NewGuideData.m_GuideStepComplete&&NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideNewFunction)
        {
            return true;
        }
        return false;
    }
    #endregion
}
