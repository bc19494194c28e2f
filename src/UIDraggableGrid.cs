/*
 * A recycling grid for a UIDraggablePanel. It creates only enough cells from m_ItemPreb to cover
 * the panel's clip area plus m_CacheLine lines on each side, and reuses them as the grid scrolls.
 * LateUpdate calls RefreshGrid when the grid has moved or the data has changed. RefreshGrid finds
 * the visible lines; PrepareCell grows the pool, ArrangeCell moves cells from one end to the
 * other, and RefreshCell hands data to cells by SendMessage. m_nMinCellIndex and m_nMaxCellIndex
 * are the data indices of m_GridCells[0] and of the last cell.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDraggableGrid : MonoBehaviour
{
    public enum DragMode
    {
        Horizontal,// 横向自动换行
        Vertical
    }

    [ SerializeField ]
    DragMode  m_DragMode;
	[ SerializeField ]
	int             m_MaxPerLine = 0;
	[ SerializeField ]
	float           m_CellWidth  = 200;
	[ SerializeField ]
	float           m_CellHeight = 200;
	[ SerializeField ]
	int             m_CacheLine  = 3;
	[ SerializeField ]
    UIDraggablePanel     m_DragPanel;
	[ SerializeField ]
	GameObject      m_ItemPreb;

    /// <summary>
    /// The grid position at the last refresh, which LateUpdate compares against to detect
    /// scrolling.
    /// </summary>
    Vector3 m_LastGridPos = Vector3.zero;
    Vector3 m_Offset      = Vector3.zero;

    /// <summary>
    /// The cell size in world units, so it can be compared with the world-space distances in
    /// RefreshGrid.
    /// </summary>
    Vector3 m_CellSize    = Vector3.zero;
    Vector3 m_PanelBL     = Vector3.zero;
    Vector3 m_PanelTR     = Vector3.zero;

    /// <summary>
    /// Each cell receives m_AttachData whole through OnCellCreate, while m_RefreshData items are
    /// handed out one per visible cell.
    /// </summary>
    List<object>          m_AttachData  = new List<object>();
    List<object>          m_RefreshData = new List<object>();
    List<GameObject>      m_GridCells   = new List<GameObject>();

    bool m_bDataChanged;

    // 已生成的格子中第一个数据在整个数据列表中的位置
    int  m_nMinCellIndex;
    // 已生成的格子中最后一个数据在整个数据列表中的位置
    int  m_nMaxCellIndex;
    // 显示范围中第一个数据
    int  m_nMinShowIndex;
    // 显示范围中最后一个数据
    int  m_nMaxShowIndex;
    Transform mTrans;

    public DragMode GridMode
    {
        get
        {
            return m_DragMode;
        }
    }

    public int MaxPerLine
    {
        get
        {
            return m_MaxPerLine;
        }
    }

    public float CellWidth
    {
        get
        {
            return m_CellWidth;
        }
    }

    public float CellHeight
    {
        get
        {
            return m_CellHeight;
        }
    }

    public Vector3 CellOffset
    {
        get
        {
            return m_Offset;
        }
    }

    void Awake()
    {
        mTrans = transform;

        Vector3 maxBound = new Vector3(m_CellWidth, m_CellHeight, 0);
        // For example, 200x200 cells under a grid with no rotation and a scale of 0.01 give an
        // m_CellSize of (2, 2, 0).
        m_CellSize = this.mTrans.TransformPoint(maxBound) - this.mTrans.TransformPoint(Vector3.zero);
    }

    void Start()
    {
        if (m_MaxPerLine == 0)
        {
            Debug.LogError("max per line is 0, 1 will be used instead!");
            m_MaxPerLine = 1;
        }

        m_LastGridPos = mTrans.position;

        // clipRange holds the center in x and y and the size in z and w, in the panel's local
        // space. These corners are turned into world space only once, here.
        Vector3 center = new Vector3(m_DragPanel.panel.clipRange.x, m_DragPanel.panel.clipRange.y, 0);
        Vector3 minBound = new Vector3(center.x - m_DragPanel.panel.clipRange.z * 0.5f, center.y - m_DragPanel.panel.clipRange.w * 0.5f, 0);
        Vector3 maxBound = new Vector3(center.x + m_DragPanel.panel.clipRange.z * 0.5f, center.y + m_DragPanel.panel.clipRange.w * 0.5f, 0);

        m_PanelBL = m_DragPanel.panel.cachedTransform.TransformPoint(minBound);
        m_PanelTR = m_DragPanel.panel.cachedTransform.TransformPoint(maxBound);
    }

    // 根据Grid的mTrans.position、panel的边界以及数据的变化
    void LateUpdate()
    {
        // No refresh happens while the panel is held.
        if (m_DragPanel.IsPressed)
        {
            return;
        }

        if (mTrans.position != m_LastGridPos
            || m_bDataChanged)
        {
            RefreshGrid();
        }
    }

    /// <summary>
    /// 设置每方向缓存的行数
    /// </summary>
    /// <param name="line"></param>
    public void SetCacheLine(int line)
    {
        // Takes effect on the next RefreshGrid. Lowering it does not remove cells that already
        // exist.
        m_CacheLine = line;
    }

    /// <summary>
    /// 设置创建的子物体位置偏移
    /// </summary>
    /// <param name="offset"></param>
    public void InitOffset(Vector3 offset)
    {
        // Only the first cell uses this offset directly. Later cells are placed relative to the
        // cell before them, so later calls do not move them.
        m_Offset = offset;
    }

    /// <summary>
    /// 绑定数据
    /// </summary>
    public void AttachData(object attachData)
    {
        m_AttachData.Add(attachData);
    }

    /// <summary>
    /// 添加刷新数据
    /// </summary>
    /// <param name="refreshData"></param>
    public void AddData(object refreshData)
    {
        // Marks the grid dirty so that LateUpdate refreshes it on a later frame.
        m_bDataChanged = true;

        m_RefreshData.Add(refreshData);
    }

    /// <summary>
    /// 清除刷新数据
    /// </summary>
    public void ClearData()
    {
        // Cells are not destroyed. The next refresh hides all of them, since no index is below a
        // data count of 0.
        m_bDataChanged = true;

        m_RefreshData.Clear();
    }


    /// <summary>
    /// 用于刷新
    /// </summary>
    public void RefreshGrid()
    {
        int minLine = 0;
        int maxLine = 0;

        if (m_DragMode == DragMode.Horizontal)
        {
            float disL = m_PanelBL.x - this.mTrans.position.x;
            float disR = m_PanelTR.x - this.mTrans.position.x;

            if (disL > 0)
            {
                minLine = (int)(disL / m_CellSize.x);
            }

            if (disR > 0)
            {
                maxLine = (int)(disR / m_CellSize.x);
            }
        }
        else
        {
            // In Vertical mode the rows grow downward, so distances run from the grid's y down to
            // the panel's top and bottom.
            float disT = this.mTrans.position.y  - m_PanelTR.y;
            float disB = this.mTrans.position.y  - m_PanelBL.y ;

            if (disT > 0)
            {
                minLine = (int)(disT / m_CellSize.y);
            }

            if (disB > 0)
            {
                maxLine = (int)(disB / m_CellSize.y);
            }
        }

        minLine -= m_CacheLine;
        maxLine += m_CacheLine;

        if (minLine < 0)
        {
            minLine = 0;
        }

        PrepareCell(minLine, maxLine);

        ArrangeCell();

        RefreshCell();

        m_DragPanel.RestrictWithinBounds(true);

        m_LastGridPos = mTrans.position;
        m_bDataChanged = false;
    }

    void PrepareCell(int minLine, int maxLine)
    {
        m_nMinShowIndex = minLine * m_MaxPerLine;
        m_nMaxShowIndex = maxLine * m_MaxPerLine - 1;
        int cellCountNeed = 0;



        // When the data reaches past the show range, the whole range needs cells; otherwise only
        // the part up to the data's end does. For example, 15 items with a show range of 0 to 19
        // need 15 cells, and no data in the range needs none.
        if (this.m_RefreshData.Count > m_nMaxShowIndex)
        {
            cellCountNeed = m_nMaxShowIndex - m_nMinShowIndex + 1;
        }
        else if (this.m_RefreshData.Count > m_nMinShowIndex)
        {
            cellCountNeed = this.m_RefreshData.Count - m_nMinShowIndex;
        }

        // The pool only grows. Surplus cells are hidden by RefreshCell.
        while (cellCountNeed > m_GridCells.Count)
        {
            // 需要增加格子
            AddCell();
        }
    }


    void AddCell()
    {
        // Each new cell is placed after the current last cell and takes the next data index, which
        // keeps the pooled range contiguous.
        GameObject cell = (GameObject)GameObject.Instantiate(this.m_ItemPreb);
        cell.transform.parent = this.mTrans;
        cell.SetActive(true);
        cell.SendMessage("OnCellCreate", this.m_AttachData, SendMessageOptions.DontRequireReceiver);

        Vector3 oldScale = cell.transform.localScale;

        // scale包含parent的scale了，等于localscale*parentscale，设置为localscale时相当于又乘了一遍。
        cell.transform.localScale = Vector3.Scale(oldScale, this.mTrans.lossyScale);

        Vector3 pos = NewBackPosition();
        cell.transform.localPosition = pos;
        cell.SendMessage("OnCellAdd", null, SendMessageOptions.DontRequireReceiver);
        m_GridCells.Add(cell);

        // The first cell starts the range at index 0, and m_nMinCellIndex keeps its existing
        // value.
        if (m_GridCells.Count > 1)
        {
            this.m_nMaxCellIndex += 1;
        }
        else
        {
            this.m_nMaxCellIndex = 0;
        }
    }

    void ArrangeCell()
    {
        if (this.m_GridCells.Count > 0)
        {
            if (m_nMinCellIndex < m_nMinShowIndex)
            {
                // 显示范围中第一个数据index > 已生成的格子中第一个数据的index
                if (m_nMaxCellIndex < m_nMaxShowIndex)
                {
                    // Cells move from the front to the back only while the pool's end is still
                    // short of the last visible index.
                    for (int i = m_nMinShowIndex - m_nMinCellIndex; i > 0; --i)
                    {
                        MoveCellBack();
                    }
                }
            }
            else if (m_nMinCellIndex >= m_nMinShowIndex)
            {
                // 显示范围中第一个数据index <= 已生成的格子中第一个数据的index
                for (int i = m_nMinCellIndex - m_nMinShowIndex; i > 0; --i)
                {
                    // For example, a min cell index of 6 and a min show index of 2 give four moves
                    // from the back to the front.
                    MoveCellFront();
                }
            }
        }
    }

    /// <summary>
    /// 设置格子对应的数据
    /// </summary>
    void RefreshCell()
    {
        for (int i = 0; i < m_GridCells.Count; ++i)
        {
            // Cells outside the show range or past the end of the data are hidden. OnCellHide is
            // sent only when an active cell becomes inactive.
            int index = i + this.m_nMinCellIndex;
            if (index < m_nMinShowIndex ||
                index > m_nMaxShowIndex ||
                index >= this.m_RefreshData.Count)
            {
                if (m_GridCells[i].activeSelf)
                {
                    m_GridCells[i].SendMessage("OnCellHide", null, SendMessageOptions.DontRequireReceiver);
                    m_GridCells[i].SetActive(false);
                }
            }
            else
            {
                // OnCellShow is sent again on every refresh, even to cells whose index has not
                // changed.
                m_GridCells[i].SetActive(true);

                // 设置一格数据
                m_GridCells[i].SendMessage("OnCellShow", this.m_RefreshData[index], SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void MoveCellFront()
    {
        if (m_GridCells.Count > 0)
        {
            Vector3 pos = m_GridCells[0].transform.localPosition;
            // This reverses NewBackPosition: the new front cell joins the old front's line unless
            // the old front started a line. For example, with 3 per line, index 6 going to 5 wraps
            // to the last slot of the previous line.
            if ((m_nMinCellIndex % m_MaxPerLine) != 0)
            {
                if (m_DragMode == DragMode.Horizontal)
                {
                    pos.y += m_CellHeight;
                }
                else
                {
                    pos.x -= m_CellWidth;
                }
            }
            else
            {
                // 否则换行
                if (m_DragMode == DragMode.Horizontal)
                {
                    pos.x -= m_CellWidth;
                    pos.y -= m_CellHeight * (m_MaxPerLine - 1);
                }
                else
                {
                    pos.x += m_CellWidth * (m_MaxPerLine - 1);
                    pos.y += m_CellHeight;
                }
            }


            // The last cell is reused as the new first cell, which keeps the pool size and a
            // contiguous range.
            GameObject tmp = m_GridCells[m_GridCells.Count - 1];
            m_GridCells.RemoveAt(m_GridCells.Count - 1);
            m_nMaxCellIndex -= 1;

            tmp.transform.localPosition = pos;
            m_GridCells.Insert(0, tmp);
            m_nMinCellIndex -= 1;
        }
    }

    void MoveCellBack()
    {
        if (m_GridCells.Count > 0)
        {
            // m_nMinCellIndex is raised before NewBackPosition runs, so its lastIndex points at
            // the current last cell of the shortened list.
            GameObject tmp = m_GridCells[0];
            m_GridCells.RemoveAt(0);
            m_nMinCellIndex += 1;

            // this.m_RefreshData.Count为数据长度，<格子size时有格子没有数据
            Vector3 pos = NewBackPosition();
            tmp.transform.localPosition = pos;
            m_GridCells.Add(tmp);
            m_nMaxCellIndex += 1;
        }
    }

    /// <summary>
    /// 获取下一格的位置
    /// </summary>
    /// <returns></returns>
    Vector3 NewBackPosition()
    {
        Vector3 newPos = Vector3.zero;
        if (m_GridCells.Count > 0)
        {
            // 在原有格子中查找最后一个位置
            int lastIndex = m_nMaxCellIndex - m_nMinCellIndex;
            newPos = m_GridCells[lastIndex].transform.localPosition;

            // 下一格时，下标增加了1
            int nextIndex = m_nMaxCellIndex + 1;
            // A nextIndex divisible by m_MaxPerLine starts a new line. With 3 per line, index 3
            // goes to the top of the next column in Horizontal mode, or to the start of the next
            // row in Vertical mode.
            if ((nextIndex % m_MaxPerLine) != 0)
            {
          
                // 从格子列表取最后一个位置，然后加上行偏移的位置
                if (m_DragMode == DragMode.Horizontal)
                {
                    newPos.y -= m_CellHeight;
                }
                else
                {
                    newPos.x += m_CellWidth;
                }
            }
            else
            {
                // 否则换行
                if (m_DragMode == DragMode.Horizontal)
                {
                    newPos.x += m_CellWidth;
                    newPos.y += m_CellHeight * (m_MaxPerLine - 1);
                }
                else
                {
                    newPos.x -= m_CellWidth * (m_MaxPerLine - 1);
                    newPos.y -= m_CellHeight;
                }
            }


        }
        else
        {
            // 从格子位置偏移位置取值
            newPos += m_Offset;
        }
        return newPos;
    }

    public void SendMessageToGameObjects(object obj)
    {
        // Passes obj to each pooled cell in list order as OnGetMessage.
        for (int i = 0; i < m_GridCells.Count; i++)
        {
            m_GridCells[i].SendMessage("OnGetMessage", obj, SendMessageOptions.DontRequireReceiver);
        }
    }
}
