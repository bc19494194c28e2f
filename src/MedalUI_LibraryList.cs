/*
 * Pages medal library entries through an overlapped grid of MedalUI_LibraryUnit cells.
 * InitMedalLibrary records the kind and builds or rebuilds the grid. A cell that is selected or
 * refreshed calls ChangeCurUnit, which records that cell and its page and loads that page's
 * entries. If any entry lacks medal details, it asks the server for them and builds nothing yet.
 * The reply reaches RefreshMedalLibraryList through the library page and reloads the same page,
 * which can then fill the current cell.
 */
using UnityEngine;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Logic.Medal;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.Loading;

public class MedalUI_LibraryList : MonoBehaviour
{
    [SerializeField] private UIOverlappedGrid m_Grid;
    [SerializeField] private MedalUI_Library m_Control;

    private bool m_hasInit = false;
    private MedalUI_LibraryUnit m_curMedalLibraryUnit;
    private byte m_nCurKind;
    /// <summary>
    /// Stays -1 until a cell has been selected or refreshed through ChangeCurUnit.
    /// </summary>
    private int m_nCurPage = -1;

    public void InitMedalLibrary(byte nKind)
    {
        // The inspector reference is replaced by the nearest MedalUI_Library among the parents
        // every time a kind is set.
        m_Control = NGUITools.FindInParents<MedalUI_Library>(gameObject);
        m_nCurKind = nKind;
        ReinitList();
    }

    public void RefreshMedalLibraryList()
    {
        InitMedalLibraryList(m_nCurPage);
    }

    public void InitMedalLibraryList(int nPage)
    {
        // This is the first entry index of the page. For example, page 2 with 10 per page starts
        // at 20 and asks for entries 20 to 29.
        int nStart = nPage * m_Control.ItemCount;

        List<MedalLibraryInfo> resultListInfos = MedalData.GetRangeMedalLibrary(m_nCurKind, nStart, m_Control.ItemCount);

        List<int> idsNeedQuery = new List<int>();
        for (int i = 0; i < resultListInfos.Count; i++)
        {
            idsNeedQuery.Add(resultListInfos[i].m_nMedalId);
        }
        List<int> unknownIDs = MedalData.CheckEmptyIDs(idsNeedQuery);
        // The page is built only when every ID already has details. Otherwise one request carries
        // all the unknown IDs, and the cell fills after the reply.
        if (unknownIDs.Count == 0)
        {
            CreateMedalLibraryList(resultListInfos);
        }
        else
        {
            GameMsg_C2S_GetMedalInfo msg = new GameMsg_C2S_GetMedalInfo
            {
                m_ListIDs = new List<int>(unknownIDs)
            };
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GET_MEDALINFO);
        }
    }

    public void ChangeCurUnit(MedalUI_LibraryUnit medalLibraryUnit)
    {
        m_curMedalLibraryUnit = medalLibraryUnit;
        m_nCurPage = m_curMedalLibraryUnit.LibraryPage;

        InitMedalLibraryList(m_nCurPage);
    }

    private void CreateMedalLibraryList(List<MedalLibraryInfo> objListInfos)
    {
        m_curMedalLibraryUnit.CreateMedalLibraryItems(m_nCurPage, objListInfos);
    }

    public void FreeResources()
    {
        if (m_curMedalLibraryUnit != null)
        {
            // Passing position 0 frees and hides every item the current cell holds.
            m_curMedalLibraryUnit.FreeEmptyItemNode(0);
        }
    }

    public void ReinitList()
    {
        // The first call initialises the grid; later calls reinitialise the same grid so switching
        // kinds reuses its cells.
        if (m_hasInit == false)
        {
            m_Grid.InitGrid(2);
            m_hasInit = true;
        }
        else
        {
            m_Grid.ReInitGrid();
        }
    }

    public void RefreshCurrent()
    {
        // Asks the grid to refresh its cells, which reach this list again through OnCellRefresh.
        m_Grid.RefreshCell();
    }

}
