/*
 * Pages a friend id list for the vit panel. RequestSearch picks the accept or send id list from
 * LanternData according to the controlling panel's VitFriendType and copies one page into
 * m_ShowItems. A coroutine then has the requesting unit fill its rows and updates the page label.
 * m_ShowItems is what the panel's "all" button sends, so a bulk action covers only the visible
 * page. ResetFilter rebuilds the list when the filter changes or a rebuild is forced.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Lantern;
using UnityEngine;

public class LanternVit_FriendGrid : MonoBehaviour
{

    [SerializeField]
    LanternVitControl m_LanternVitCtrl = null;

    [SerializeField]
    LanternVit_FriendList m_FriendList = null;

    [SerializeField]
    UILabel m_LblPage = null;

    /// <summary>
    /// Passed to ReinitList and set back to 2 on every reset.
    /// </summary>
    int m_PageCount = 2;
    int m_PerPageCount;

    ELanternVitType m_CurFilterType = ELanternVitType.LANTERN_VIT_NONE;

    /// <summary>
    /// Last unit that asked for data; DestorySearch clears it when that unit goes away.
    /// </summary>
    LanternVit_FriendUnit m_RequestUnit;
    List<uint> m_ShowItems = new List<uint>();
    public List<uint> ShowItems
    {
        get { return m_ShowItems; }
    }

    public void ShowLoading(bool isLoading)
    {
        if (m_FriendList != null)
        {
            m_FriendList.IsLoading = isLoading;
        }
    }

    public void ResetFilter(ELanternVitType filterType, bool bViolent)
    {
        // bViolent forces a rebuild even when the filter type is unchanged, for example after data
        // was refreshed from the server.
        if (m_CurFilterType != filterType || bViolent)
        {
            m_CurFilterType = filterType;
            m_PageCount = 2;
            m_FriendList.ReinitList(m_PageCount);
        }
    }

    public void DestorySearch(LanternVit_FriendUnit unit)
    {
        if (m_RequestUnit == unit)
        {
            m_RequestUnit = null;
        }
    }

    public void RequestSearch(LanternVit_FriendUnit requestUnit)
    {
        this.m_RequestUnit = requestUnit;

        m_PerPageCount = requestUnit.MaxShowCount;
        int curPageIndex = requestUnit.CurPageIndex;
        List<uint> idList = null;

        switch (m_LanternVitCtrl.VitFriendType)
        {
            case ELanternVitType.LANTERN_VIT_ACCEPT:
                idList = LanternData.m_AcceptIdList;
                break;
            case ELanternVitType.LANTERN_VIT_SEND:
                idList = LanternData.m_SendIdList;
                break;
            default:
                break;
        }

        if (idList != null)
        {
            m_ShowItems.Clear();

            // Copies one page: page 2 with 5 per page covers indices 10 to 14, and the loop stops
            // early at the end of the list.
            for (int i = curPageIndex * m_PerPageCount; i < curPageIndex * m_PerPageCount + m_PerPageCount; ++i )
            {
                if (i >= 0 && i < idList.Count)
                {
                    m_ShowItems.Add(idList[i]);
                }
                else
                {
                    break;
                }
            }

            // Stopping earlier fills means only the latest request writes into the unit and the
            // label.
            StopAllCoroutines();
            StartCoroutine(InitList(curPageIndex, idList.Count, m_ShowItems, m_LanternVitCtrl));
        }
    }

    IEnumerator InitList(int page, int totle, List<uint> itemlist, LanternVitControl uiControl)
    {
        IEnumerator itor = m_RequestUnit.InitFriends(page, totle, itemlist, uiControl);
        while (itor.MoveNext())
        {
            yield return null;
        }

        int totalCount = totle;
        // A per-page count of 0 is treated as 1. Pages are rounded up: 11 ids at 5 per page give 3
        // pages, and 0 ids still give 1.
        int curPageCount = m_PerPageCount == 0 ? 1 : m_PerPageCount;

        int totalPage = (totalCount % curPageCount == 0) ? (totalCount / curPageCount) : (totalCount / curPageCount + 1);
        if (totalPage == 0)
        {
            totalPage++;
        }

        // The label shows the page 1-based, so page index 0 appears as page 1.
        m_LblPage.text = SystemTips.GetTipsContent("LanternVit_Page", string.Empty, (page + 1).ToString(), totalPage.ToString());

        if (m_FriendList != null)
        {
            m_FriendList.IsLoading = false;
        }
    }
}
