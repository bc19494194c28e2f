/*
 * Owns the scrolling grid of dance group rows and fills it from
 * DanceGroupHallData.GetDanceGroupList(). Awake attaches the hall controller and the drag panel to
 * the grid, so each row created later receives them. InitDanceGroupList rebuilds the grid from
 * scratch and scrolls back to the start. AddDanceGroupList reloads the data without redrawing,
 * which leaves the redraw to RefreshDanceGroupList.
 */
using System.Collections.Generic;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.DanceGroup;
using UnityEngine;

public class DanceGroupHallUI_DanceGroupList : MonoBehaviour
{
    [SerializeField] private DanceGroupHallUI_Control m_Control;
    [SerializeField] private UIDraggablePanel m_DragPanel;
    [SerializeField] private UIDraggableGrid m_DanceGroupGrid;

    [SerializeField] private Vector3 m_Shifting = Vector3.zero;

    private Vector3 mScale = Vector3.zero;
    public bool mHasInit = false;
    private void Awake()
    {
        m_DanceGroupGrid.InitOffset(m_Shifting);
        m_DanceGroupGrid.AttachData(m_Control);
        m_DanceGroupGrid.AttachData(m_DragPanel);
        mScale.x = Mathf.Approximately(m_DragPanel.scale.x, 0) ? 0 : 1;
        mScale.y = Mathf.Approximately(m_DragPanel.scale.y, 0) ? 0 : 1;
    }

    //初始化队伍总览队伍列表，
    public void InitDanceGroupList()
    {
        // Marks that the list has been built at least once; nothing in this class sets it back to
        // false.
        mHasInit = true;
        m_DanceGroupGrid.ClearData();
        m_DanceGroupGrid.RefreshGrid();
        m_DragPanel.ResetPosition();
        AddDanceListData();
        m_DanceGroupGrid.RefreshGrid();
    }

    //添加队伍列表新消息
    public void AddDanceGroupList()
    {
        // Replaces the grid data with the whole current list, including rows already shown;
        // nothing is redrawn until RefreshDanceGroupList is called.
        m_DanceGroupGrid.ClearData();
        AddDanceListData();
    }

    /// <summary>
    /// 刷新列表
    /// </summary>
    public void RefreshDanceGroupList()
    {
        m_DanceGroupGrid.RefreshGrid();
    }

    //取消所有队伍的申请状态
    public void CancelAllApply()
    {
        DanceGroupHallUI_DanceGroupItem[] items = gameObject.GetComponentsInChildren<DanceGroupHallUI_DanceGroupItem>();
        int cnt = items.Length;
        for (int i = 0; i < cnt; ++i)
        {
            DanceGroupHallUI_DanceGroupItem item = items[i];
            if (item != null)
            {
                item.SetApplyIcon(false);
                // Clearing the flag on the shared info as well keeps it equal to the row's
                // m_HasApply, so the next OnCellShow on that row does not redraw it back to
                // applying.
                item.m_DanceGroupInfo.m_bHaveRequest = false;
            }
            else
            {
                Debug.LogError("DanceGroupHallUI_DanceGroupList CancelAllApply failed.DanceGroupHallUI_DanceGroupItem can not be null");
            }
        }
    }

    //给主界面灌数据
    private void AddDanceListData()
    {
        List<PrideLor.Client.Network.DanceGroup.DanceGroupInfo> mDanceGroupList = DanceGroupHallData.GetDanceGroupList();
        int cnt = mDanceGroupList.Count;
        for (int i = 0; i < cnt; ++i)
        {
            m_DanceGroupGrid.AddData(mDanceGroupList[i]);
        }
    }
}
