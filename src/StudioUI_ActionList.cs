/*
 * Fills the draggable action grid with the group actions of one studio theme. Awake gives the grid
 * its offset and attached data once. Each InitActionList call clears the grid, resets the scroll
 * position, then adds one numbered item per action, in list order.
 */
using UnityEngine;
using System.Collections.Generic;

using PrideLor.Client.Loader;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Studio;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Studio;

// 动作列表
public class StudioUI_ActionList : MonoBehaviour
{
    [SerializeField]
    private StudioUI_InteriorCtrl m_StudioUIInteriorCtrl;
    [SerializeField]
    private UIDraggableGrid m_ItemGrid;
    [SerializeField]
    private UIDraggablePanel m_DraggablePanel;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    // 初始化
    private void Awake()
    {
        m_ItemGrid.InitOffset(m_Shifting);
        // The controller must be attached first: cells read it back as attachData[0].
        m_ItemGrid.AttachData(m_StudioUIInteriorCtrl);
        m_ItemGrid.AttachData(m_DraggablePanel);
    }

    public void InitActionList(StudioType type)
    {
        List<CStudioGroupActionInfo> actionInfo = null;
        actionInfo = StudioInfoMgr.GetThemeGroupActionList(type);
        // Clearing and refreshing before adding means a new theme replaces the old items rather
        // than adding to them.
        m_ItemGrid.ClearData();
        m_ItemGrid.RefreshGrid();
        m_DraggablePanel.ResetPosition();
        for (int index = 0; index < actionInfo.Count; index++)
        {
            StudioActionItem action_item = new StudioActionItem();
            // Numbering starts at 1, so the first action (index 0) shows as "01".
            action_item.ID = index + 1;
            action_item.StudioGroupActionInfo = actionInfo[index];
            m_ItemGrid.AddData(action_item);
        }
    }
}
