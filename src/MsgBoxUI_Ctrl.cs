/*
 * Runs the message box window with two tabs, the queued messages and the news, of which ShowTab
 * shows one at a time. The handler for the news answer is registered on the net observer at Start.
 * Both tab badges are recomputed from MsgBoxData after every tab switch and every news answer.
 * Each show starts on the message tab, and hiding clears the message list.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.MsgBox;
using PrideLor.Client.Network;
using UnityEngine;

/// <summary>
/// The message box window: a tab of the queued messages and a tab of the server's news, each tab
/// with its count badge.
/// </summary>
public class MsgBoxUI_Ctrl : UIWnd
{
    [SerializeField]
    private MsgBoxUI_Normal m_Normal;
    [SerializeField]
    private MsgBoxUI_Sns m_Sns;
    [SerializeField]
    private MsgBoxUI_TabItem m_TabNormal;
    [SerializeField]
    private MsgBoxUI_TabItem m_TabSns;
    [SerializeField]
    private GameObject m_BtnClose;

    /// <summary>
    /// Which tab is shown; the news answer rebuilds the news page only while this is true.
    /// </summary>
    private bool m_bShowSns = false;

    public override UIFlag UIID { get { return UIFlag.ui_msgbox; } }

    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.Msg_S2C_InfoCenterGetIDRes, OnGetSnsInfo);
        UIEventListener.Get(m_TabNormal.gameObject).onClick += OnClickTabNormal;
        UIEventListener.Get(m_TabSns.gameObject).onClick += OnClickTabSns;
        UIEventListener.Get(m_BtnClose).onClick += OnClickClose;
    }

    public override void OnShowWnd(WndData wndData)
    {
        ShowTab(false);
    }

    public override void OnHideWnd()
    {
        m_Normal.ClearNormal();
    }

    private void ShowTab(bool bShowSns)
    {
        m_bShowSns = bShowSns;
        m_Normal.gameObject.SetActive(!bShowSns);
        m_Sns.gameObject.SetActive(bShowSns);
        m_TabNormal.EnableLight(!bShowSns);
        m_TabSns.EnableLight(bShowSns);
        // Only the tab being shown is initialised; the hidden one is left as it was.
        if (bShowSns)
        {
            m_Sns.InitSns();
        }
        else
        {
            m_Normal.InitNormal();
        }
        RefreshCounts();
    }

    private void RefreshCounts()
    {
        int nMsgCount = MsgBoxData.ListMsg.Count;
        m_TabNormal.SetNewMsgCount(nMsgCount);
        // The news badge is the rest of the total: with NewCountAll 7 and 3 queued messages, it
        // shows 4.
        m_TabSns.SetNewMsgCount(MsgBoxData.NewCountAll - nMsgCount);
    }

    /// <summary>
    /// The news contents asked by the news page arrived: the page is built again.
    /// </summary>
    private void OnGetSnsInfo(GameMsgBase msg)
    {
        if (m_bShowSns)
        {
            m_Sns.RefreshSns();
        }
        // Counts are refreshed even while the message tab is shown, so the news badge follows the
        // answer.
        RefreshCounts();
    }

    private void OnClickTabNormal(GameObject go)
    {
        ShowTab(false);
    }

    private void OnClickTabSns(GameObject go)
    {
        ShowTab(true);
    }

    private void OnClickClose(GameObject go)
    {
        UIMgr.CloseUI(this);
    }
}
