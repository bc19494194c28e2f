/*
 * Wraps the overlapped grid that holds the auction pages, showing a loading sprite and a blocking
 * collider while a page request is pending. Its Loading setter also works as a refresh timer:
 * switching loading off while the auction is on sale schedules RefreshCurrent 30 seconds later, so
 * an on-sale list keeps requesting its page again.
 */
using UnityEngine;
using PrideLor.Client.Logic.Mall;

public class MallSpecialUI_AuctionList : MonoBehaviour
{
    [SerializeField]
    UIOverlappedGrid m_AuctionGrid = null;
    [SerializeField]
    UISprite m_LoadingAni = null;
    [SerializeField]
    BoxCollider m_LoadingBlock = null;

    bool m_HasInit = false;
    bool m_Loading = false;
    float m_RefreshTime = 0;

    public bool HasInit
    {
        get { return m_HasInit; }
        set { m_HasInit = value; }
    }

    public bool Loading
    {
        set
        {
            m_Loading = value;
            if ( !m_Loading && MallSpecialData.m_AuctionState == AuctionStateHead.kNormalStateOnSale )
            {
                m_RefreshTime = 30;
            }
            else
            {
                m_RefreshTime = 0;
            }
            m_LoadingAni.gameObject.SetActive( m_Loading );
            m_LoadingBlock.gameObject.SetActive( m_Loading );
        }
    }

    void Update()
    {
        if ( m_RefreshTime > 0 )
        {
            m_RefreshTime -= Time.deltaTime;
            if ( m_RefreshTime <= 0 )
            {
                RefreshCurrent();
            }
        }
    }

    /// <summary>
    /// The first call builds the grid with the given page count; later calls ignore nPage and only
    /// reinitialise it.
    /// </summary>
    public void ReinitList( int nPage )
    {
        if ( !m_HasInit )
        {
            m_HasInit = true;
            m_AuctionGrid.InitGrid( nPage );
        }
        else
        {
            m_AuctionGrid.ReInitGrid();
        }
    }

    public void ShowList()
    {
        m_AuctionGrid.ShowGrid();
    }

    public void RefreshCurrent()
    {
        m_AuctionGrid.RefreshCell();
    }
}
