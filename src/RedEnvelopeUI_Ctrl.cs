/*
 * Drives the dance group red envelope window. On show it resets its widgets and then either shows
 * a failure text or sends a list request, and the server replies registered in Start feed back
 * into it. The first non-empty list reply fills the item slots with an entry animation. Later
 * replies, and the closing of an open result, redraw the current page without animation, while the
 * arrow buttons change pages with animation. The nested pager copies the shared envelope data list
 * and slices it by page. An open result starts a pop animation on the matching slot; while it
 * runs, list replies are dropped and Messenger notices are held until OnCloseOpenResult.
 */
using UnityEngine;
using PrideLor.Client.Logic.RedEnvelope;
using PrideLor.Client.Network.RedEnvelope;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.DanceGroup;

/// <summary>
/// Window listing the dance group's red envelopes five per page; the first list result of a showing
/// builds the list, and later refreshes go through Refresh on the page already shown.
/// </summary>
public class RedEnvelopeUI_Ctrl : UIWnd
{
    [SerializeField]
    private RedEnvelope_DetailCtrl m_DetailCtrl;
    [SerializeField]
    private UICheckboxExtern m_CheckAnonmity;
    [SerializeField]
    private RedEnvelope_Item[] m_RedEnvelopeItem;
    [SerializeField]
    private GameObject m_BtnLeft;
    [SerializeField]
    private GameObject m_BtnRight;

    [SerializeField]
    private UILabel m_LabelFail;

    [SerializeField]
    private GameObject m_RedEnvelope;

    [SerializeField]
    private RedEnvelope_Animation m_RedEnvelopeAnimation;

    /// <summary>
    /// Set only when a showing has displayed a non-empty first page. OnShowWnd clears it, so each
    /// showing builds the list again with the entry animation.
    /// </summary>
    private bool m_HasInitList = false;
    /// <summary>
    /// True from an open result until OnCloseOpenResult. While set, list replies are ignored and
    /// Messenger notices only set m_NeedRequestData.
    /// </summary>
    private bool m_InOpenAnimation = false;
    /// <summary>
    /// The slot whose open animation is running, kept so its tweens can be stopped when the result
    /// is closed.
    /// </summary>
    private RedEnvelope_Item m_CurRedEnvelopeItem;
    /// <summary>
    /// Records that a new-envelope notice came in during the open animation, so OnCloseOpenResult
    /// asks the server for a new list instead of redrawing the cached one.
    /// </summary>
    private bool m_NeedRequestData = false;

    /// <summary>
    /// Pager with five entries per page. OnShowWnd does not reset it, but the first list reply of a
    /// showing reads page 0, which also sets CurPage back to 0.
    /// </summary>
    private RedEnvelopePage m_RedEnvelopePage = new RedEnvelopePage(5);

    public override PrideLor.Client.Common.UIFlag UIID
    {
        get { return PrideLor.Client.Common.UIFlag.ui_redenvelope; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        // Listeners are added on each show and removed in OnHideWnd, so they stay paired for each
        // showing.
        AddEventListener();
        // Per-showing flags are reset so that state left from an earlier showing cannot suppress
        // the first list reply.
        m_InOpenAnimation = false;
        m_HasInitList = false;
        m_RedEnvelopeAnimation.Init();
        m_DetailCtrl.Init();
        // Everything starts hidden; ShowRedEnvelopeFail or ShowRedEnvelope later chooses which
        // part becomes visible.
        m_RedEnvelope.SetActive(false);
        m_LabelFail.gameObject.SetActive(false);
        m_BtnLeft.gameObject.SetActive(false);
        m_BtnRight.gameObject.SetActive(false);

        // Without a dance group no request is sent, and the window only shows the no-group text.
        if (!MyDanceGroupData.HasDanceGroup)
        {
            ShowRedEnvelopeFail(SystemTips.GetTipsContent("RedEnvelope_NoDanceGroup"));
        }
        else
        {
            RequestRedEnvelopeList();
        }
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        RemoveEventListener();
        base.OnHideWnd();
    }

    /// <summary>
    /// Ends the open animation by stopping the slot's tweens. It then either redraws the current
    /// page from the cached data or, if a notice arrived in the meantime, requests a fresh list.
    /// m_NeedRequestData is cleared afterwards in both cases.
    /// </summary>
    public void OnCloseOpenResult()
    {
        m_InOpenAnimation = false;

        if (m_CurRedEnvelopeItem != null)
        {
            iTween.Stop(m_CurRedEnvelopeItem.gameObject);//该item可能在开包动画下就被删除了，这里动画被停止
            m_CurRedEnvelopeItem = null;
        }

        if (!m_NeedRequestData)
        {
            Refresh();
        }
        else
        {
            RequestRedEnvelopeList();
        }
        m_NeedRequestData = false;

    }

    /// <summary>
    /// Only sends the request; the reply comes back through OnGetRedEnvelopListResult.
    /// </summary>
    private void RequestRedEnvelopeList()
        {
            GameMsg_C2S_GetRedEnvelopeList msg = new GameMsg_C2S_GetRedEnvelopeList();
            NetworkMgr.SendMsg(msg);
        }


    /// <summary>
    /// Reloads the pager from the shared data and shows its current page without animation. If that
    /// page is now empty, for example page 1 after the list shrinks from 7 entries to 5, the
    /// no-envelope text is shown and the page is not moved back.
    /// </summary>
    private void Refresh()
    {
        m_RedEnvelopePage.Init(RedEnvelopeData.RedEnvelopeDataInstance.m_ListRedEnvelopeInfo);
        List<RedEnvelopeInfo> listRedEnvelopeInfo = m_RedEnvelopePage.GetPageRedEnvelopeList(m_RedEnvelopePage.CurPage);

        if (listRedEnvelopeInfo.Count == 0)
        {
            ShowRedEnvelopeFail(SystemTips.GetTipsContent("RedEnvelope_NoRedEnvelope"));
        }
        else
        {
            ShowRedEnvelope(listRedEnvelopeInfo, RedEnvelope_Animation.ShowRedEnvelopeType.Direct);
        }
    }


        #region 事件响应
        private void AddEventListener()
    {
        Messenger<string>.AddListener("OnNewRedEnvelopeNotice", NewRedEnvelopeNotice);
    }

    private void RemoveEventListener()
    {
        Messenger<string>.RemoveListener("OnNewRedEnvelopeNotice", NewRedEnvelopeNotice);
    }

    private void NewRedEnvelopeNotice(string senderName)
    {
        // A list reply that arrives during the open animation would be dropped, so the request is
        // postponed until OnCloseOpenResult.
        if (!m_InOpenAnimation)
        {
            RequestRedEnvelopeList();
        }
        else
        {
            m_NeedRequestData = true;//开包动画完成后会继续刷新
        }
    }
    #endregion

    #region 网络接口
    /// <summary>
    /// Network handlers are registered once in Start rather than in OnShowWnd, so OnHideWnd does
    /// not remove them.
    /// </summary>
    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRedEnvelopeListResult, OnGetRedEnvelopListResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_OpenRedEnvelopeResult, OnOpenRedEnvelopeResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateAnonymity, OnUpdateAnonymity);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRedEnvelopeDetailResult, OnGetRedEnvelopeDetailResult);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetRedEnvelopeDetailFail, OnGetRedEnvelopeDetailFail);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NewRedEnvelopeNotice,OnNewRedEnvelopeNotice);
    }

    /// <summary>
    /// Sends the anonymity request. The checkbox is only updated when the MSG_S2C_UpdateAnonymity
    /// reply arrives and calls SetCheckAnonmity.
    /// </summary>
    private void OnActivateAnonmity()
    {
        GameMsg_C2S_SetAnonymity msg = new GameMsg_C2S_SetAnonymity();
        NetworkMgr.SendMsg(msg);
    }

    private void OnUpdateAnonymity(GameMsgBase msg)
    {
        SetCheckAnonmity();
    }

    private void SetCheckAnonmity()
    {
        // The box is set from the stored data, not from the click, so it mirrors whatever state
        // the server reply left.
        m_CheckAnonmity.CheckedInstantly = RedEnvelopeData.RedEnvelopeDataInstance.Aonoymity;
    }

    /// <summary>
    /// Only the first result after OnShowWnd builds the list, and results during the open animation
    /// are dropped. Once m_HasInitList is set, later results in this showing redraw the current
    /// page via Refresh.
    /// </summary>
    private void OnGetRedEnvelopListResult(GameMsgBase msg)
    {
        if (!m_InOpenAnimation)
        {
            if (!m_HasInitList)
            {
                SetCheckAnonmity();
                // When the feature is closed the list is not built and m_HasInitList stays false,
                // so the next reply tries the first-build path again.
                if (RedEnvelopeData.RedEnvelopeDataInstance.IsOpen)
                {
                    m_RedEnvelopePage.Init(RedEnvelopeData.RedEnvelopeDataInstance.m_ListRedEnvelopeInfo);
                    List<RedEnvelopeInfo> listRedEnvelopeInfo = m_RedEnvelopePage.GetPageRedEnvelopeList(0);
                    // An empty first page leaves m_HasInitList false, so a later non-empty reply
                    // still gets the entry animation rather than a plain Refresh.
                    if (listRedEnvelopeInfo.Count == 0)
                    {
                        ShowRedEnvelopeFail(SystemTips.GetTipsContent("RedEnvelope_NoRedEnvelope"));
                    }
                    else
                    {
                        m_HasInitList = true;
                        ShowRedEnvelope(listRedEnvelopeInfo, RedEnvelope_Animation.ShowRedEnvelopeType.Animation);
                    }
                }
                else
                {
                    ShowRedEnvelopeFail(SystemTips.GetTipsContent("RedEnvelope_NoOpen"));
                }
            }
            else
            {
                Refresh();
            }
        }
    }

    /// <summary>
    /// Hides the list and both arrows and shows the given text; m_HasInitList is left unchanged.
    /// </summary>
    private void ShowRedEnvelopeFail(string str)
    {
        m_RedEnvelope.SetActive(false);
        m_LabelFail.gameObject.SetActive(true);
        m_LabelFail.text = str;
        m_BtnLeft.SetActive(false);
        m_BtnRight.SetActive(false);
    }

    /// <summary>
    /// Finds the visible slot that holds the opened id. If that envelope is not on the current
    /// page, nothing is shown and m_InOpenAnimation stays false.
    /// </summary>
    private void OnOpenRedEnvelopeResult(GameMsgBase msg)
    {
        GameMsg_S2C_OpenRedEnvelopeResult resultMsg = msg as GameMsg_S2C_OpenRedEnvelopeResult;
        if (resultMsg != null)
        {
            m_CurRedEnvelopeItem = GetRedEnvelopeItem(resultMsg.m_RedEnvelopeId);
            if (m_CurRedEnvelopeItem != null && m_RedEnvelopeAnimation != null)
            {
                m_CurRedEnvelopeItem.ShowOpenResult(resultMsg);
                // Set before the pop starts, so list replies that arrive mid-animation are
                // ignored.
                m_InOpenAnimation = true;
                m_RedEnvelopeAnimation.ShowRedEnvelopeOpenAnimation(m_CurRedEnvelopeItem.gameObject);
            }
        }
    }

    /// <summary>
    /// 返回详细红包结果
    /// </summary>
    /// <param name="msg"></param>
    private void OnGetRedEnvelopeDetailResult(GameMsgBase msg)
    {
        GameMsg_S2C_GetRedEnvelopeDetailResult resultMsg = msg as GameMsg_S2C_GetRedEnvelopeDetailResult;
        if (resultMsg != null)
        {
            m_DetailCtrl.ShowDetail(resultMsg);
        }
    }

    /// <summary>
    /// 获取红包详细信息失败
    /// </summary>
    /// <param name="msg"></param>
    private void OnGetRedEnvelopeDetailFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetRedEnvelopeDetailFail resultMsg = msg as GameMsg_S2C_GetRedEnvelopeDetailFail;
        if (resultMsg != null)
        {
            // The server's error code, turned into text, is used as the tips key.
            TipsBoxMgr.ShowOKTipsBox(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent(resultMsg.m_ErrorCode.ToString()));
        }
    }

    /// <summary>
    /// Unlike the Messenger path, this handler requests the list without checking
    /// m_InOpenAnimation. A reply that arrives during the animation is then dropped by
    /// OnGetRedEnvelopListResult.
    /// </summary>
    private void OnNewRedEnvelopeNotice(GameMsgBase msg)
    {
        GameMsg_S2C_NewRedEnvelopeNotice resultMsg = msg as GameMsg_S2C_NewRedEnvelopeNotice;
        if (resultMsg != null)
        {
            GameMsg_C2S_GetRedEnvelopeList getListMsg = new GameMsg_C2S_GetRedEnvelopeList();
            NetworkMgr.SendMsg(getListMsg);
        }

    }
    #endregion






    /// <summary>
    /// Arrow visibility is read from the pager's current page, so the pager must already point at
    /// the page being shown. Slots past the list's count are not initialised here; hiding unused
    /// positions is left to ShowRedEnvelopeAnimation.
    /// </summary>
    private void ShowRedEnvelope(List<RedEnvelopeInfo> listRedEnvelopeInfo, RedEnvelope_Animation.ShowRedEnvelopeType showType)
    {
        m_RedEnvelope.SetActive(true);
        m_LabelFail.gameObject.SetActive(false);
        m_BtnLeft.SetActive(m_RedEnvelopePage.HasPre());
        m_BtnRight.SetActive(m_RedEnvelopePage.HasNext());
        for (int i = 0; i < listRedEnvelopeInfo.Count; i++)
        {
            // Entries beyond the slot array are skipped, so only as many entries as there are
            // slots can be shown.
            if (i < m_RedEnvelopeItem.Length)
            {
                m_RedEnvelopeItem[i].InitItem(listRedEnvelopeInfo[i], this);
            }
        }

        ShowRedEnvelopeAnimation(listRedEnvelopeInfo.Count, showType);
    }


    private void ShowRedEnvelopeAnimation( int count, RedEnvelope_Animation.ShowRedEnvelopeType showType)
    {
        m_RedEnvelopeAnimation.ShowRedEnvelopeAnimation(count, showType);
    }

    #region 按钮响应
    private void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }

    /// <summary>
    /// Pre and Next move the pager's current page before slicing it, and ShowRedEnvelope then
    /// recomputes both arrows for the new page.
    /// </summary>
    private void OnClickLeft()
    {
        ShowRedEnvelope(m_RedEnvelopePage.Pre(), RedEnvelope_Animation.ShowRedEnvelopeType.Animation);
    }

    private void OnClickRight()
    {
        ShowRedEnvelope(m_RedEnvelopePage.Next(), RedEnvelope_Animation.ShowRedEnvelopeType.Animation);
    }
    #endregion








    /// <summary>
    /// Linear search over the slots by id; returns null when no slot matches.
    /// </summary>
    private RedEnvelope_Item GetRedEnvelopeItem(uint id)
    {
        for (int i = 0; i < m_RedEnvelopeItem.Length;i++ )
        {
            if(m_RedEnvelopeItem[i].RedEnvelopeID == id)
            {
                return m_RedEnvelopeItem[i];
            }
        }
        return null;
    }


    /// <summary>
    /// Keeps its own copy of the envelope list, refreshed by Init, and a zero-based current page
    /// that every slice request overwrites.
    /// </summary>
    private class RedEnvelopePage
    {
        private List<RedEnvelopeInfo> m_ListRedEnvelopeInfo = new List<RedEnvelopeInfo>();
        private int m_PerPageCount;
        private int m_CurPage;

        public RedEnvelopePage(int perPageCount)
        {
            m_CurPage = 0;
            m_PerPageCount = perPageCount;
        }
        /// <summary>
        /// 当前页数
        /// </summary>
        public int CurPage
        {
            get { return m_CurPage; }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="listRedEnvelopeInfo"></param>
        public void Init(List<RedEnvelopeInfo> listRedEnvelopeInfo)
        {
            // Clears and then copies, so changes to the shared list do not reach the pages until
            // the next Init.
            m_ListRedEnvelopeInfo.Clear();
            m_ListRedEnvelopeInfo.AddRange(listRedEnvelopeInfo);
        }

        /// <summary>
        /// 上一个
        /// </summary>
        /// <returns></returns>
        public List<RedEnvelopeInfo> Pre()
        {
            // Decrements before slicing, so from page 2 it returns page 1's entries and CurPage
            // becomes 1.
            return GetPageRedEnvelopeList(--m_CurPage);
        }

        /// <summary>
        /// 下一个
        /// </summary>
        /// <returns></returns>
        public List<RedEnvelopeInfo> Next()
        {
            int page = ++m_CurPage;

            return GetPageRedEnvelopeList(page);
        }
        /// <summary>
        /// 是否有上一页
        /// </summary>
        /// <returns></returns>
        public bool HasPre()
        {
            return m_CurPage > 0;
        }

        /// <summary>
        /// 是否有下一页
        /// </summary>
        /// <returns></returns>
        public bool HasNext()
        {
            // Example: with 5 per page and 11 entries, page 1 gives 10 < 11, so a next page
            // exists; on page 2, 15 < 11 is false.
            return (m_CurPage + 1) * m_PerPageCount < m_ListRedEnvelopeInfo.Count;
        }


        /// <summary>
        /// 获取该页
        /// </summary>
        /// <param name="page">page从0开始</param>
        /// <returns></returns>
        public List<RedEnvelopeInfo> GetPageRedEnvelopeList(int page)
        {

            // Every call, including the ones from Refresh and the first list reply, moves CurPage
            // to the requested page.
            m_CurPage = page;

            // para is the first index and str is one past the last, clamped to the list size. Page
            // 1 of 7 entries gives indices 5 to 7, that is two entries.
            int para = page * m_PerPageCount;
            int str = (page + 1) * m_PerPageCount;
            if (str > m_ListRedEnvelopeInfo.Count)
            {
                str = m_ListRedEnvelopeInfo.Count;
            }
            List<RedEnvelopeInfo> list = new List<RedEnvelopeInfo>();
            for (int i = para; i < str; i++)
            {
                list.Add(m_ListRedEnvelopeInfo[i]);
            }
            return list;
        }
    }
}
