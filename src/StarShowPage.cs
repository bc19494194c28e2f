/*
 * Draws one page-indicator widget per page and tints the current page's widget. Widgets come from
 * a pool: ResetCache hides them all and rewinds m_OccupyCount, and Occupy reactivates the next
 * cached widget or instantiates m_PagePrefab once the pool is used up. The pool is rebuilt only
 * when the total page count changes; otherwise only the colors change.
 */
using System.Collections.Generic;
using UnityEngine;

public class StarShowPage : MonoBehaviour, IUpdatePageHandler
{
    [SerializeField] UIPivotGrid m_Grid;
    [SerializeField] UIWidget m_PagePrefab;
    [SerializeField] Color m_CurColor = Color.white;
    [SerializeField] Color m_OtherColor = Color.white;

    private List<UIWidget> m_CacheList;
    /// <summary>
    /// Number of pooled widgets in use, which is also the index of the next widget Occupy hands
    /// out.
    /// </summary>
    private int m_OccupyCount = 0;
    /// <summary>
    /// Page count the pool was last built for; it starts at 0, so the first call with any pages
    /// builds the pool.
    /// </summary>
    private int m_TotalPage = 0;

    #region IUpdatePageHandler
    public void OnUpdatePage (int curPage, int totalPage)
    {
        // Going from 3 to 5 pages hides all widgets, reactivates the 3 cached ones and
        // instantiates 2 more. Going from 5 to 2 leaves only the first 2 active.
        if(totalPage != m_TotalPage)
        {
            ResetCache();
            for(int i = 0; i < totalPage; i++)
            {
                Occupy();
            }
            if(m_Grid != null)
            {
                m_Grid.Reposition();
            }
            m_TotalPage = totalPage;
        }
        UIWidget widget = null;
        if(m_CacheList != null)
        {
            // The count is capped at the pool size because instantiation can fail. A curPage
            // outside 0 to count-1 leaves every widget in m_OtherColor.
            int count = totalPage < m_CacheList.Count ? totalPage : m_CacheList.Count;
            for(int i = 0; i < count; i++)
            {
                widget = m_CacheList[i];
                if(widget != null)
                {
                    widget.color = i == curPage ? m_CurColor : m_OtherColor;
                }
            }
        }
    }
    #endregion

    public void ResetCache()
    {
        m_OccupyCount = 0;
        if(m_CacheList != null)
        {
            // m_OccupyCount has just been set to 0, so the loop hides every cached widget.
            for(int i = m_OccupyCount; i < m_CacheList.Count; i++)
            {
                if(m_CacheList[i] != null)
                {
                    m_CacheList[i].gameObject.SetActive(false);
                }
            }
        }
    }

    UIWidget Occupy()
    {
        UIWidget widget = null;
        if(m_CacheList == null)
        {
            m_CacheList = new List<UIWidget>();
        }
        if(m_OccupyCount < m_CacheList.Count)
        {
            widget = m_CacheList[m_OccupyCount];
            // Cached entries are non-null because only a found UIWidget is added to the list.
            widget.gameObject.SetActive(true);
            m_OccupyCount ++;
        }
        else if(m_PagePrefab != null)
        {
            GameObject go = Instantiate(m_PagePrefab.gameObject, 
                                        m_PagePrefab.transform.position,
                                        m_PagePrefab.transform.rotation) as GameObject;
            if(go != null)
            {
                widget = go.GetComponent<UIWidget>();
                if(widget != null)
                {
                    m_CacheList.Add(widget);
                    // The copy is parented under this object and given the prefab's local scale,
                    // position and rotation.
                    AddItemToParent(go);
                    m_OccupyCount ++;
                    GlobalFunc.SetFont(widget.gameObject);
                }
                else
                {
                    Destroy(go);
                }
            }
        }
        else
        {
            Debug.LogError("StarShowPage.Occupy m_PagePrefab can not be null");
        }
        return widget;
    }

    void AddItemToParent(GameObject go)
    {
        if(go != null)
        {
            go.transform.parent = transform;
            if(m_PagePrefab != null)
            {
                go.transform.localScale = m_PagePrefab.transform.localScale;
                go.transform.localPosition = m_PagePrefab.transform.localPosition;
                go.transform.localRotation = m_PagePrefab.transform.localRotation;
            }
        }
    }
}
