/*
 * Sets up the list grid. Awake attaches the control and then the drag panel, and rows read that
 * order in OnCellCreate. InitGirdList clears the data, refreshes the grid and scrolls back.
 */
using UnityEngine;
using PrideLor.Client.Logic.DanceGroup;

public class MyDanceGroupUI_ChangeTuanhuiList:MonoBehaviour
{
    [SerializeField]
    private MyDanceGroupUI_ChangeTuanhui m_control;
    [SerializeField]
    private UIDraggablePanel m_dragPanel;
    [SerializeField]
    private UIDraggableGrid m_dragGrid;
    [SerializeField]
    private Vector3 m_shifting = Vector3.zero; //偏移

    private void Awake()
    {
        m_dragGrid.InitOffset(m_shifting);
        m_dragGrid.AttachData(m_control);
        m_dragGrid.AttachData(m_dragPanel);
    }
	
	public void InitGirdList()
	{
        m_dragGrid.ClearData();
        m_dragGrid.RefreshGrid();
        m_dragPanel.ResetPosition();
	}

}
