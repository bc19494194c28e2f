/*
 * Fills a draggable grid with the blessings held in AllActivityData.m_BlessInfo. Each
 * FestivalUI_BlessItem cell renders one entry. Awake attaches the control and drag panel that
 * cells read when they are created. InitBlessList rebuilds the grid and scrolls it to the top,
 * while RefreshList rebuilds the data but keeps the current scroll position.
 */
using UnityEngine;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Network.Activity;

public class FestivalUI_BlessList : MonoBehaviour
{
    [SerializeField]
    private FestivalUI_Control m_Control;
    [SerializeField]
    private UIDraggablePanel m_DragPanel;
    [SerializeField]
    private UIDraggableGrid m_BlessGrid;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;
    
    private void Awake()
	{		
        m_BlessGrid.InitOffset(m_Shifting);
        // The attach order matters: cells read the drag panel at index 1, so the control must be
        // attached first.
        m_BlessGrid.AttachData(m_Control);
		m_BlessGrid.AttachData(m_DragPanel);
    }
    
    public void InitBlessList()
    {
        // When the data is null the grid keeps whatever it showed before.
        if (AllActivityData.m_BlessInfo == null)
        {
            Debug.Log("Init Bless List Error: Bless Info is null");
            return;
        }
        
        m_BlessGrid.ClearData();
        // The grid is redrawn while empty and the position is reset before new data is added, so
        // the second refresh lays out cells from the start position.
        m_BlessGrid.RefreshGrid();

        m_DragPanel.ResetPosition();
        System.Collections.Generic.List<FestivalBlessItem> blessItemList = AllActivityData.m_BlessInfo.m_BlessItemList;
        foreach (FestivalBlessItem item in blessItemList)
        {
            m_BlessGrid.AddData(item);
        }
        m_BlessGrid.RefreshGrid();

        m_DragPanel.ResetPosition();
    }

    public void RefreshList()
    {
        if (AllActivityData.m_BlessInfo == null)
        {
            Debug.Log("Refresh Bless List Error: Bless Info is null");
            return;
        }

        // Unlike InitBlessList, no ResetPosition happens here, so the scroll position stays where
        // the player left it.
        m_BlessGrid.ClearData();

        System.Collections.Generic.List<FestivalBlessItem> blessItemList = AllActivityData.m_BlessInfo.m_BlessItemList;
        foreach (FestivalBlessItem item in blessItemList)
        {
            m_BlessGrid.AddData(item);
        }
        m_BlessGrid.RefreshGrid();
    }
}
