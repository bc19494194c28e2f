/*
 * Builds the logo grid used when creating a group. Awake hands the DanceGroupHallUI_Create
 * controller and the drag panel to the grid for each logo cell. InitLogoList clears the grid,
 * scrolls to the start and adds logo ids 1 to 5.
 */
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.DanceGroup;
using UnityEngine;

public class DanceGroupHallUI_LogoList : MonoBehaviour
{
    [SerializeField] private DanceGroupHallUI_Create m_Control;
    [SerializeField] private UIDraggablePanel m_DragPanel;
    [SerializeField] private UIDraggableGrid m_LogoGrid;

    [SerializeField] private Vector3 m_Shifting = Vector3.zero;

    private Vector3 mScale = Vector3.zero;
    private void Awake()
    {
        m_LogoGrid.InitOffset(m_Shifting);
        m_LogoGrid.AttachData(m_Control);
        m_LogoGrid.AttachData(m_DragPanel);
        mScale.x = Mathf.Approximately(m_DragPanel.scale.x, 0) ? 0 : 1;
        mScale.y = Mathf.Approximately(m_DragPanel.scale.y, 0) ? 0 : 1;
    }

    //初始化队徽列表
    public void InitLogoList()
    {
        m_LogoGrid.ClearData();
        m_LogoGrid.RefreshGrid();
        m_DragPanel.ResetPosition();

        // Ids start at 1 because a logo cell ignores id 0.
        for (ushort i = 1; i <= 5; ++i)
        {
            m_LogoGrid.AddData(i);
        }
        m_LogoGrid.RefreshGrid();
    }
}
