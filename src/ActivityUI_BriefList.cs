/*
 * Shows hot announcements in a draggable grid. When more than one exists, it advances to the next
 * about every three seconds with a spring animation, and wraps to the first by rebuilding the
 * list. StopMoveBrief pauses the rotation, as after a brief is clicked, and StartMoveBrief resumes
 * it without changing the current index.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Announcement;
using UnityEngine;

/// <summary>
/// 公告列表
/// </summary>
public class ActivityUI_BriefList : MonoBehaviour
{
    #region variables

    [SerializeField] private ActivityControl m_Control = null;
    [SerializeField] private UIDraggablePanel m_DragPanel = null;
    [SerializeField] private UIDraggableGrid m_BriGrid = null;

    private int m_index = 0;
    private float m_ChangeTime = 0f;
    private bool m_StopMove = false;

    private List<CAnnounceInfo> m_HotBriefList = new List<CAnnounceInfo>();

    [SerializeField] private Vector3 m_Shifting = Vector3.zero;

    #endregion

    #region private function

    private void Awake()
    {
        m_BriGrid.InitOffset(m_Shifting);
        m_BriGrid.AttachData(m_Control);
        m_BriGrid.AttachData(m_DragPanel);
    }

    void Update()
    {
        if (m_HotBriefList.Count > 1 && !m_StopMove)
        {
            m_ChangeTime += Time.deltaTime;
            // Steps once the whole seconds of the accumulated time reach 3; the timer then
            // restarts at zero.
            if (m_ChangeTime != 0 && (int)m_ChangeTime == 3)
            {
                m_ChangeTime = 0f;
                if (m_index < m_HotBriefList.Count - 1)
                {
                    m_index++;
                }
                else
                {
                    m_index = 0;
                }
                MoveBrief();
            }
        }
    }

    private void MoveBrief()
    {
        // Index 0 means a wrap, so the grid is rebuilt and its position reset rather than
        // springing back up.
        if (m_index == 0)
        {
            InitBriefList();
        }
        else
        {
            // Example: CellHeight 40 and m_index 2 spring the panel to y 80, two cells down the
            // list.
            Vector3 moveVec = new Vector3(0, m_BriGrid.CellHeight * m_index, 0);
            SpringPanel.Begin(m_DragPanel.gameObject, moveVec, 10f);
        }
    }

    #endregion

    #region public function

    public void InitBriefList()
    {
        m_BriGrid.ClearData();
        m_BriGrid.RefreshGrid();
        m_DragPanel.ResetPosition();

        // Takes the list object from AnnouncementData.ListHotAnnounce as is; Update reads its
        // Count every frame.
        m_HotBriefList = AnnouncementData.ListHotAnnounce; 
        for (int i = m_HotBriefList.Count, j = 0; j < i; j++)
        {
            m_BriGrid.AddData(m_HotBriefList[j]);
        }
        m_BriGrid.RefreshGrid();
    }

    public void StartMoveBrief()
    {
        m_StopMove = false;
    }

    public void StopMoveBrief()
    {
        m_StopMove = true;
        m_ChangeTime = 0f;
    }
    #endregion
}
