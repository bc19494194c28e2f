/*
 * Rebuilds the line rows each time the controller receives the server list. It takes one row per
 * entry in SwitchLineData's list from a cache built once from the prefab and grid. It then resets
 * the scroll panel.
 */
using UnityEngine;
using PrideLor.Client.Logic.SwitchLine;
using PrideLor.Client.Network.SwitchLine;

public class SwitchLineUI_LineList : MonoBehaviour
{
    [SerializeField]
    private SwitchLineUI_Controle m_Control;

    [SerializeField]
    private UIDraggablePanel m_ParentPanel;

    [SerializeField]
    private UISimpleGrid m_LineGrid;

    [SerializeField]
    private GameObject m_Preb;

    private DragpanelItemCache<SwitchLineUI_LineItem> m_ItemCache;

    public void InitLineList()
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<SwitchLineUI_LineItem>(m_Preb, m_LineGrid);
        }
        // Every refill starts from a reset cache before rows are taken.
        m_ItemCache.ResetCache();

        for (int i = 0; i < SwitchLineData.GetGameServerList().Count; i++)
        {
            SwitchLineUI_LineItem tempGoItem = m_ItemCache.OccupyItem();
            if (tempGoItem != null)
            {
                // The controller is set before SetLineInfo so the row's click is routed back to
                // the window.
                tempGoItem.m_EventReciv = m_Control;
                tempGoItem.SetLineInfo(SwitchLineData.GetGameServerList()[i]);
            }
        }

        m_ParentPanel.ResetPosition();
    }
}
