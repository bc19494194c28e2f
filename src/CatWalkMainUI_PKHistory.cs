/*
 * Hosts the match-history panel. InitPKHistory starts the list at page 0, and each history
 * response from the server makes the list run RefreshList again for its current page. Release
 * hides the shown items and frees the cached history data.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Network.CatWalk;

public class CatWalkMainUI_PKHistory : NetMonoBehaviour
{
    [SerializeField]
    CatWalkMainUI_PKHistoryList m_HistoryList;
    [SerializeField]
    int m_nItemCount;

    public int ItemCount
    {
        get
        {
            return m_nItemCount;
        }
    }

    public int MaxPage
    {
        get
        {
            // Always 0; the list passes this value to SyncCell as the page limit.
            return 0;
        }
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_GetHistoryRes, OnCatWalkGetHistoryInfos);
    }

    void OnCatWalkGetHistoryInfos(GameMsgBase msg)
    {
        m_HistoryList.RefreshList();
    }

    public void InitPKHistory()
    {
        m_HistoryList.InitHistoryList(0);
    }

    public void Release()
    {
        m_HistoryList.ReleaseCurPage();
        CatWalkHistoryData.ReleaseHistoryData();
    }
}
