using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A paged list that shows one page at a time with a few reused cells (UIOverlappedCell) laid on
/// top of each other. The cell showing the current page is told OnCellShow and OnCellSelect with
/// the page index; it fills itself and reports the page count back with SyncCell. Dragging past
/// m_DragThreshold and releasing turns the page.
/// </summary>
public class UIOverlappedGrid : MonoBehaviour
{
    [SerializeField]
    private GameObject m_CellPrefab = null;
    [SerializeField]
    private float m_DragThreshold = 50f;

    private List<UIOverlappedCell> m_Cells = new List<UIOverlappedCell>();
    private int m_nCurPage = 0;
    private int m_nTotalPage = 1;
    private bool m_bPressed = false;
    private float m_fDragDistance = 0f;

    public int CurPage
    {
        get { return m_nCurPage; }
    }

    public int TotalPage
    {
        get { return m_nTotalPage; }
    }

    public bool Pressed
    {
        get { return m_bPressed; }
    }

    /// <summary>
    /// Builds nCellCount cells from the cell prefab (or from the first cell already under the grid)
    /// and shows the first page.
    /// </summary>
    public void InitGrid(int nCellCount = 2)
    {
        GameObject template = m_CellPrefab;
        if (template == null)
        {
            UIOverlappedCell child = GetComponentInChildren<UIOverlappedCell>();
            if (child != null)
            {
                template = child.gameObject;
            }
        }
        for (int i = 0; i < m_Cells.Count; i++)
        {
            if (m_Cells[i] != null && m_Cells[i].gameObject != template)
            {
                Destroy(m_Cells[i].gameObject);
            }
        }
        m_Cells.Clear();

        for (int i = 0; i < nCellCount && template != null; i++)
        {
            GameObject go = (GameObject)Instantiate(template);
            go.transform.parent = transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            UIOverlappedCell cell = go.GetComponent<UIOverlappedCell>();
            if (cell != null)
            {
                cell.OnCellCreate(this, i);
                m_Cells.Add(cell);
            }
        }
        if (template != null && template != m_CellPrefab)
        {
            template.SetActive(false);
        }
        m_nCurPage = 0;
        m_nTotalPage = 1;
        ShowGrid();
    }

    /// <summary>
    /// Back to the first page with the cells already built.
    /// </summary>
    public void ReInitGrid()
    {
        m_nCurPage = 0;
        m_nTotalPage = 1;
        ShowGrid();
    }

    /// <summary>
    /// Shows the current page in its cell and hides the other cells.
    /// </summary>
    public void ShowGrid()
    {
        if (m_Cells.Count == 0)
        {
            return;
        }
        UIOverlappedCell current = m_Cells[m_nCurPage % m_Cells.Count];
        for (int i = 0; i < m_Cells.Count; i++)
        {
            if (m_Cells[i] != null && m_Cells[i] != current)
            {
                m_Cells[i].OnCellHide();
                m_Cells[i].gameObject.SetActive(false);
            }
        }
        if (current != null)
        {
            current.gameObject.SetActive(true);
            current.OnCellShow(m_nCurPage);
            current.OnCellSelect(m_nCurPage);
        }
    }

    public void ShowPage(int nPage)
    {
        if (nPage < 0)
        {
            nPage = 0;
        }
        if (nPage >= m_nTotalPage)
        {
            nPage = m_nTotalPage - 1;
        }
        m_nCurPage = nPage;
        ShowGrid();
    }

    /// <summary>
    /// Asks the cell showing the current page to fill itself again.
    /// </summary>
    public void RefreshCell()
    {
        if (m_Cells.Count > 0)
        {
            UIOverlappedCell current = m_Cells[m_nCurPage % m_Cells.Count];
            if (current != null)
            {
                current.OnCellRefresh(m_nCurPage);
            }
        }
    }

    /// <summary>
    /// Called by the cell once filled: the page it shows and how many pages there are.
    /// </summary>
    public void SyncCell(int nCurPage, int nTotalPage)
    {
        m_nTotalPage = nTotalPage > 0 ? nTotalPage : 1;
        m_nCurPage = nCurPage < m_nTotalPage ? nCurPage : m_nTotalPage - 1;
        if (m_nCurPage < 0)
        {
            m_nCurPage = 0;
        }
    }

    public void ShowNext()
    {
        if (m_nCurPage + 1 < m_nTotalPage)
        {
            m_nCurPage++;
            ShowGrid();
        }
    }

    public void ShowPreviouse()
    {
        if (m_nCurPage > 0)
        {
            m_nCurPage--;
            ShowGrid();
        }
    }

    public void DragNext()
    {
        ShowNext();
    }

    public void DragPrevious()
    {
        ShowPreviouse();
    }

    public void Press(bool pressed)
    {
        if (pressed)
        {
            m_fDragDistance = 0f;
        }
        else if (m_bPressed)
        {
            if (m_fDragDistance <= -m_DragThreshold)
            {
                ShowNext();
            }
            else if (m_fDragDistance >= m_DragThreshold)
            {
                ShowPreviouse();
            }
            m_fDragDistance = 0f;
        }
        m_bPressed = pressed;
    }

    public void Drag(Vector2 delta)
    {
        if (m_bPressed)
        {
            m_fDragDistance += delta.x;
        }
    }
}
