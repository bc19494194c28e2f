/*
 * Drives the medal library page. On first show it requests the handbook from the server and waits
 * for the reply; once MedalData has the library, it builds the list for all kinds straight away.
 * For a given kind it computes the page count and hands the kind to MedalUI_LibraryList, which
 * fetches missing medal details. The medal info reply then makes that list reload its current
 * page. Kind tabs call ChangeTabItem, and the arrow buttons scroll the tab strip.
 */
using UnityEngine;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Medal;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Tips;

public class MedalUI_Library : NetMonoBehaviour
{
    [SerializeField] private MedalUI_LibraryList m_medalLibraryList;
    [SerializeField] private int m_nItemCount;
    [SerializeField] private MedalUI_LibraryTabItem[] m_arrTabItems;
    [SerializeField] private UIDraggablePanel m_dragPanel;

    private int m_nMaxPage;
    /// <summary>
    /// Keyed by each tab's kind as a byte. Add throws if two entries in m_arrTabItems share a kind.
    /// </summary>
    private Dictionary<byte, MedalUI_LibraryTabItem> m_dicTabItems = new Dictionary<byte, MedalUI_LibraryTabItem>();

    public int MaxPage
    {
        get { return m_nMaxPage; }
    }

    public int ItemCount
    {
        get { return m_nItemCount; }
    }

    void Start()
    {
        for (int i = 0; i < m_arrTabItems.Length; i++)
        {
            m_dicTabItems.Add((byte)m_arrTabItems[i].MedalKind, m_arrTabItems[i]);
        }

        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MEDAL_HANDBOOK, OnMsg_GetLibraryList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GET_MEDALINFO, OnMsg_GetMedalInfo);
    }

    /// <summary>
    /// This is the reply to the detail request sent by MedalUI_LibraryList for unknown IDs. It
    /// reloads that list's current page now that the details exist.
    /// </summary>
    void OnMsg_GetMedalInfo(GameMsgBase msg)
    {
        m_medalLibraryList.RefreshMedalLibraryList();
    }

    void OnMsg_GetLibraryList(GameMsgBase msg)
    {
        InitMedalLibraryList((byte)MedalKindEnum.AllKind);
    }

    public void ShowMedalLibraryPage()
    {
        // The reply to this request arrives in OnMsg_GetLibraryList, which builds the AllKind
        // list, so both branches end in the same call.
        if (MedalData.HasGetLibrary == false)
        {
            GameMsg_C2S_MedalHandBook msg = new GameMsg_C2S_MedalHandBook();
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_MEDAL_HANDBOOK);
        }
        else
        {
            InitMedalLibraryList((byte)MedalKindEnum.AllKind);
        }
    }

    public void InitMedalLibraryList(byte nKind)
    {
        // This is a ceiling division, and ItemCount must be positive. For example, 25 IDs at 10
        // per page gives (25+9)/10 = 3 pages, and 0 IDs gives 0 pages.
        m_nMaxPage = (MedalData.GetLibraryIDCount(nKind) + ItemCount - 1) / ItemCount;

        m_medalLibraryList.InitMedalLibrary(nKind);
    }

    public void ChangeTabItem(byte nType)
    {
        InitMedalLibraryList(nType);
    }

    public void OnClick_TabScrollLeft()
    {
        if (m_dragPanel != null)
        {
            m_dragPanel.Scroll(-1.0f);
        }
        else
        {
            Debug.LogError("Medal_Library OnClick_TabScrollLeft,m_dragPanel can not be null.");
        }

    }

    public void OnClick_TabScrollRight()
    {
        if (m_dragPanel != null)
        {
            m_dragPanel.Scroll(1.0f);
        }
        else
        {
            Debug.LogError("Medal_Library OnClick_TabScrollRight,m_dragPanel can not be null.");
        }
    }

    /// <summary>
    /// The drag panel returns to its start position, and the current grid unit's items have their
    /// icons freed and are hidden.
    /// </summary>
    public void ClearAllLibraryResources()
    {
        m_dragPanel.ResetPosition();
        m_medalLibraryList.FreeResources();
    }
}
