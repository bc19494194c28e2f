/*
 * Counterpart of the bottom-list wrapper for the top list: owns its grid, loading sprite and
 * collider, and paging.
 */
using UnityEngine;

using PrideLor.Client.Network;
using static PrideLor.Client.Data.StaticData;


public class MagicArray_PreviewListTop : MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid        m_OverLappedGrid;
    [SerializeField]
    private UISprite                m_SpriteLoading;
    [SerializeField]
    private BoxCollider             m_BoxCollider;
    
    private bool m_bHasInit;
    private bool m_bIsLoading;

    /// <summary>
    /// Switches the loading sprite and collider together; top cells set it around each request.
    /// </summary>
    public bool Loading 
    {
        set 
        {
            m_bIsLoading = value;
            m_SpriteLoading.gameObject.SetActive(m_bIsLoading);
            m_BoxCollider.gameObject.SetActive(m_bIsLoading);
        }
    }

    /// <summary>
    /// Only the first call uses pageCount to build the grid; later calls reinitialise the existing
    /// one.
    /// </summary>
    public void InitOverLappedGrid(int pageCount)
    {
        if (!m_bHasInit)
        {
            m_bHasInit = true;
            m_OverLappedGrid.InitGrid(pageCount);
        }
        else
        {
            m_OverLappedGrid.ReInitGrid();
        }
    }

    public void RefreshCurrent()
    {
        m_OverLappedGrid.RefreshCell();
    }

    public void ShowNext()
    {
        m_OverLappedGrid.ShowNext();
    }

    public void ShowPrevious()
    {
        m_OverLappedGrid.ShowPreviouse();
    }
    
}
