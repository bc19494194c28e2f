/*
 * Fills the drag grid with one data entry per fresher reward day plus a trailing all-sign entry,
 * then scrolls the panel so the current day's cell sits at the dock. The controller and the two
 * corner docks are attached to the grid once; later calls only clear and re-add the day data.
 * Awake turns the panel's scale into per-axis masks so the scroll offset moves only along axes the
 * panel can drag.
 */
using System.Collections.Generic;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network.Activity;
using UnityEngine;

public class FresherRewardItemList : MonoBehaviour
{
    [SerializeField]
    private UIDraggablePanel m_DragPanel = null;

    [SerializeField]
    private Transform m_Dock = null;

    [SerializeField]
    private Transform m_DockTL;

    [SerializeField]
    private Transform m_DockBR;

    [SerializeField]
    private UIDraggableGrid m_DragGrid = null;

    private bool mHasInit = false;

    private bool m_HasInit = false;

    private Vector3 mScale = Vector3.zero;

    /// <summary>
    /// 只在第一次Awake
    /// </summary>
    private void Awake ()
    {
        // Each axis becomes 1 if the panel scrolls on it and 0 otherwise, and z stays 0; for
        // example, panel scale (0, 1) gives the mask (0, 1, 0), so an offset keeps only its y
        // part.
        mScale.x = Mathf.Approximately (m_DragPanel.scale.x, 0) ? 0 : 1;
        mScale.y = Mathf.Approximately (m_DragPanel.scale.y, 0) ? 0 : 1;
    }

    /// <summary>
    /// 将当前天数移动到中间显示
    /// </summary>
    public void InitItemList (UIFresherRewardCtrl ctrl)
    {
        if (AllActivityData.m_FresherRewardDataInfo == null)
        {
            Debug.Log("Init Fresher Reward Item List Error: info is null");
            return;
        }
        if (!mHasInit)
        {
            m_DragGrid.AttachData(ctrl);
            m_DragGrid.AttachData(m_DockTL);
            m_DragGrid.AttachData(m_DockBR);
            mHasInit = true;
        }
        m_DragGrid.ClearData();
        m_DragGrid.RefreshGrid ();
        //相对于list中的索引
        int day_index = -1;
        // day_index ends as the last list position whose ID matches the current day; if none
        // matches it stays -1 and no scrolling is done.
        List<FresherRewardInfo> rList = AllActivityData.m_FresherRewardDataInfo.GetFresherReward();
        for (int i = 0; i < rList.Count; i++)
        {
            m_DragGrid.AddData(rList[i]);
            if (rList[i].m_nID == AllActivityData.m_FresherRewardDataInfo.m_CurrentDay)
            {
                day_index = i;
            }
        }
        //最后一项补上 全勤奖
        m_DragGrid.AddData(AllActivityData.m_FresherRewardDataInfo.GetAllSignReward());
        if (day_index >= 0)
        {
            //弹出需要移动的距离 + 第一个坐标 = 第一个物体即将到达的位置(是panel的相对坐标)
            Vector3 move = CalcuSongPos(day_index);
            // The grid-local cell position goes to world space and then to panel space, so it can
            // be compared with the dock in the same frame.
            Vector3 from = m_DragGrid.transform.TransformPoint(move);
            from = m_DragPanel.cachedTransform.InverseTransformPoint(from);
            Vector3 to = m_DragPanel.cachedTransform.InverseTransformPoint(m_Dock.position);
            // Scrolls when the cell is above the dock, when it lies more than one clip height
            // minus a cell height below it, or on the first matched init. For example, with clip
            // height 400, cell height 100 and the dock at y 0, it scrolls if y is above 0 or below
            // -300.
            if (from.y > to.y || (from.y < to.y - (m_DragPanel.panel.clipRange.w - m_DragGrid.CellHeight) || !m_HasInit))
            {
                //相对距离
                Vector3 offset = to - from;
                offset.Scale (mScale);
                m_DragPanel.MoveRelative (offset, true);
            }
            m_DragGrid.RefreshGrid ();
            m_HasInit = true;
        }
        m_DragGrid.RefreshGrid ();
    }

    private Vector3 CalcuSongPos (int index)
    {
        Vector3 result = Vector3.zero;
        // In vertical mode the index within a line walks down the rows and the line number walks
        // across the columns; otherwise the reverse. For example, MaxPerLine 3 and index 4 give
        // indexH 1 and indexV 1, so the result is (CellWidth, -CellHeight) plus CellOffset.
        int indexH = index % m_DragGrid.MaxPerLine;
        int indexV = index / m_DragGrid.MaxPerLine;
        if (m_DragGrid.GridMode == UIDraggableGrid.DragMode.Vertical)
        {
            result = new Vector3 (indexV * m_DragGrid.CellWidth, -(indexH * m_DragGrid.CellHeight), 0);
        }
        else
        {
            result = new Vector3 (indexH * m_DragGrid.CellWidth, -(indexV * m_DragGrid.CellHeight), 0);
        }
        result += m_DragGrid.CellOffset;
        return result;
    }

    public void RefreshList ()
    {
        m_DragGrid.RefreshGrid ();
    }
}
