/*
 * Hosts a settings window with three tabs (environment settings, guide viewer and download), each
 * tied to a checkbox and a handler that shows or hides its child panel and records the selected
 * tab. Showing the window resets its buttons and opens the tab passed in the window data, or
 * environment by default. It then subscribes to the "Feedback" message and may attach a new-guide
 * arrow. Hiding it resets the tab to environment, unsubscribes and broadcasts an atlas-unload
 * message. The other buttons close the window, exit, open feedback or account management, or log
 * the player out to switch players.
 */
using System.Collections.Generic;

using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Third;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Setting;

using PrideLor.Client.Data.Tips;

public class AllSettingUI_Control : UIWnd
{
    /// <summary>
    /// Handler called with a tab checkbox's checked state; each of the three implementations shows
    /// or hides its panel and updates m_CurrentType.
    /// </summary>
    private delegate void OnGameCheckDelegate(bool isCheck);
    [SerializeField]
    private UIViewGuide_Ctrl m_ViewGuid;
    [SerializeField]
    private UIGameSetting_Control m_GameSetting;
    [SerializeField]
    private UIDownload_Ctrl m_DownloadCtrl;
    [SerializeField]
    private UICheckboxExtern m_GameEnvirementChk;
    [SerializeField]
    private UICheckboxExtern m_GameGuideChk;
    [SerializeField]
    private UICheckboxExtern m_GameDownChk;
    [SerializeField]
    private GameObject m_btnAccountMgr;
    [SerializeField]
    private GameObject m_btnFeedback;
    [SerializeField]
    private UISprite m_FeedBack;
    [SerializeField]
    private Transform m_NewGuideModeDock;
    [SerializeField]
    private Transform m_NewGuideArrowCloseDock;
    [SerializeField]
    private GameObject m_btnSwitchPlayer;
    private SettingType m_CurrentType;
    /// <summary>
    /// Tab-to-handler table, filled once in Awake and read by GetByType; a type with no entry
    /// yields null.
    /// </summary>
    private IDictionary<SettingType, OnGameCheckDelegate> m_DicGameMethod = new Dictionary<SettingType, OnGameCheckDelegate>();
    public override UIFlag UIID
    {
        get { return UIFlag.ui_allgamesetting; }
    }
    public SettingType CurrentType
    {
        get { return m_CurrentType; }
    }
    protected override void Awake()
    {
        base.Awake();
        // Dictionary.Add throws on a duplicate key, so these registrations rely on Awake running
        // once per instance.
        m_DicGameMethod.Add(SettingType.Env, OnGameSetting);
        m_DicGameMethod.Add(SettingType.Guide, OnViewGuid);
        m_DicGameMethod.Add(SettingType.Down, OnDownLoad);
    }
    /// <summary>
    /// Linear search over the registered entries; any type not added in Awake returns null, which
    /// InitSetting checks before calling.
    /// </summary>
    private OnGameCheckDelegate GetByType(SettingType settingType)
    {
        foreach (KeyValuePair<SettingType, OnGameCheckDelegate> item in m_DicGameMethod)
        {
            if (settingType == item.Key)
            {
                return item.Value;
            }
        }
        return null;
    }
    public override void OnShowWnd(WndData wndData)
    {
        InitWnd(wndData);
    }
    private void InitWnd(WndData wndData)
    {
        // Sets up the buttons and the starting tab, then subscribes ShowFeedbackMark, syncs the
        // feedback mark with the stored flag and marks the window ready before placing the guide
        // arrow.
        InitBtn();
        InitSetting(wndData);
        Messenger<bool>.AddListener("Feedback", ShowFeedbackMark);
        m_FeedBack.gameObject.SetActive(PrideLor.Client.Logic.GameSetting.GameSettingData.IsShowFeedback);
        ReadyShow = true;
        ShowNewGuideArrow();
    }
    private void InitBtn()
    {
        // Feedback and account buttons are hidden on every show, and only the switch-player button
        // is made visible.
        m_btnFeedback.SetActive(false);
        m_btnAccountMgr.SetActive(false);
        m_btnSwitchPlayer.SetActive(true);
    }
    public override void OnHideWnd()
    {
        // CurrentType reads Env again once the window is hidden.
        m_CurrentType = SettingType.Env;
        StopCoroutine("InitWnd");
        Messenger.Broadcast("UI_AllGameSetting_UnloadAtlas");
        // Undoes the subscription made in InitWnd.
        Messenger<bool>.RemoveListener("Feedback", ShowFeedbackMark);
    }
    private void InitSetting(WndData wndData)
    {
        SettingType st = SettingType.Env;
        if (wndData != null && wndData.ExData != null)
        {
            // ExData is unboxed as a byte, so it must hold a boxed byte; unboxing a value of
            // another type throws InvalidCastException.
            st = (SettingType)(byte)wndData.ExData;
        }
        UICheckboxExtern chk = GetCheckExtern(st);
        // If the tab's checkbox is already checked, its handler is called directly with true so
        // the panel is still shown; otherwise the checkbox is checked instantly.
        if (chk.isChecked)
        {
            OnGameCheckDelegate call = GetByType(st);
            if (call != null)
            {
                call(true);
            }
        }
        else
        {
            chk.CheckedInstantly = true;
        }
    }
    private UICheckboxExtern GetCheckExtern(SettingType settingType)
    {
        switch (settingType)
        {
            case SettingType.Env:
                return m_GameEnvirementChk;
            case SettingType.Guide:
                return m_GameGuideChk;
            case SettingType.Down:
                return m_GameDownChk;
            // Unknown types fall back to the environment checkbox, matching InitSetting's default.
            default:
                return m_GameEnvirementChk;
        }
    }
    private void OnGameSetting(bool isChecked)
    {
        m_GameSetting.ShowGameSetting(isChecked);
        SetCurrentType(isChecked, SettingType.Env);
        ShowNewGuideArrow();
    }
    private void OnViewGuid(bool isChecked)
    {
        m_ViewGuid.ShowViewGuide(isChecked);
        SetCurrentType(isChecked, SettingType.Guide);
    }
    private void OnDownLoad(bool isChecked)
    {
        m_DownloadCtrl.ShowDownload(isChecked);
        SetCurrentType(isChecked, SettingType.Down);
        ShowNewGuideArrow();
    }
    /// <summary>
    /// Only a check records the tab, so unchecking the previous tab cannot overwrite a newly
    /// selected one.
    /// </summary>
    public void SetCurrentType(bool isChecked, SettingType settingType)
    {
        if (isChecked)
        {
            m_CurrentType = settingType;
        }
    }
    private void OnClickCloseBtn()
    {
        UIMgr.CloseUI(this);
        // The arrow message is broadcast after this window is closed.
        Messenger.Broadcast("NewGuide_ShowGuideArrow");
    }
    private void OnClick_ExitGame()
    {
        MainLogic.OnPressEsc();
        UIMgr.CloseUI(this);
    }
    private void OnClick_Feedback()
    {
        PFeedbackLogic.ShowFeedback(ThirdData.m_AccountId, ThirdData.m_ServerId);
        // Clears the stored feedback-shown flag once feedback has been opened.
        PrideLor.Client.Logic.GameSetting.GameSettingData.SetShowData(false);
        UIMgr.CloseUI(this);
    }
    private void OnClick_AccountMgr()
    {
        PUserLogic.ShowAccountMgr(ThirdPlatformFlag.s_PUID, PrideLor.Client.Logic.CommonLogicData.MainPlayerID);
        UIMgr.CloseUI(this);
    }
    private void ShowFeedbackMark(bool isShow)
    {
        m_FeedBack.gameObject.SetActive(isShow);
    }
    /// <summary>
    /// Arrows appear only while the guide step is GuideViewGuideTradition: a quest state below 4
    /// points at the mode dock with direction f, exactly 4 points at the close dock with direction
    /// c, and higher states get no arrow.
    /// </summary>
    private void ShowNewGuideArrow()
    {
        if (NewGuideData.m_GuideQuestState < 4 && NeedShowGuide())
        {
            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideModeDock, GuideArrowDir.f);
        }
        if (NewGuideData.m_GuideQuestState == 4 && NeedShowGuide())
        {
            DynamicPrefabMgr.Instance.GuideArrow.AttachGuideArrow(m_NewGuideArrowCloseDock, GuideArrowDir.c);
        }
    }
    private void HideNewGuideArrow()
    {
        if (NeedShowGuide())
        {
            DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        }
    }
    private bool NeedShowGuide()
    {
        return NewGuideData.m_CurrentGuideStep == NewGuideStep.GuideViewGuideTradition;
    }
    private void OnClick_SwitchPlayer()
    {
        string content = SystemTips.GetTipsContent("All_SwitchPlayer");
        TipsBoxControl.ShowYesNoTipsBox(content, OnSwitchPlayer, null);
    }
    private void OnSwitchPlayer()
    {
        // Confirmed switch: the platform switch flag is set before the logout message is sent, and
        // then this window is hidden.
        ThirdPlatformFlag.s_bTWSwitchPlayer = true;
        PrideLor.Client.Network.Login.GameMsg_C2S_PlayerLogout msg = new PrideLor.Client.Network.Login.GameMsg_C2S_PlayerLogout();
        PrideLor.Client.Network.NetworkMgr.SendMsg(msg);
        UIMgr.HideUI(UIID);
    }
}
