/*
 * Holds the pose grid for the single-action panel. It keeps the click handler and the overlapped
 * grid, which each SingleActionItem reads back from it. It also shows or hides the panel, places
 * its arrow, and refills the grid from the main player's pose list.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Logic.Pose;
using PrideLor.Client.Data.Pose;
using PrideLor.Client;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;

public class SingleActionList : MonoBehaviour
{
    [SerializeField] OverlappedGrid m_ItemGrid;
    [SerializeField] UIOverlappedGrid m_OverlappedGrid;
    [SerializeField] Transform m_TransArrow;

    bool m_HasInit = false;

    ISingleActionHandler m_SingleActionHandler;
    public ISingleActionHandler SingleActionHandler
    {
        get { return m_SingleActionHandler; }
    }

    public UIOverlappedGrid Grid
    {
        get { return m_OverlappedGrid; }
    }

    public void ShowPanel(bool isShow)
    {
        if (null != m_OverlappedGrid)
            m_OverlappedGrid.gameObject.SetActive(isShow);
    }

    public void SetArrowPos(Vector3 arrPos)
    {
        if (null != m_TransArrow)
            m_TransArrow.localPosition = arrPos;
    }

    public void InitActionList(ISingleActionHandler handler)
    {
        // Items copy this handler when their SetOverlappedItemCtrl runs, so it has to be set
        // before RefreshActionList fills the grid.
        m_SingleActionHandler = handler;
    }

    public void RefreshActionList()
    {
        List<PoseInfo> list = PrideLor.Client.Logic.Pose.PoseData.GetMainPlayerPoseList();

        // Passes this list as the controller, which SingleActionItem casts back to
        // SingleActionList. A null pose list leaves the grid unchanged.
        if (null != list)
            m_ItemGrid.RefreshGrid(list, this, null);
    }
}
