//-------------------------------------------
// Cloth Group List on ItemBag
//-------------------------------------------
using UnityEngine;
using System.Collections.Generic;

using PrideLor.Client.Network.Item;
using PrideLor.Client.Logic.Cloth;

public class ItemBag_ClothGroupList : MonoBehaviour
{

#region Fields & Properties


	[SerializeField] ItemBag_ClothGroup			m_Control;

	[SerializeField] UIDraggablePanel			m_DragPanel;
	[SerializeField] UIDraggableGrid			m_DragGrid;
	
	[SerializeField] Vector3						m_Shifting = Vector3.zero;
#endregion

    void Awake()
    {
        // The control and the panel are attached in this order because cells read them back by
        // index 0 and 1 in OnCellCreate.
        m_DragGrid.InitOffset(m_Shifting);
        m_DragGrid.AttachData(m_Control);
		m_DragGrid.AttachData(m_DragPanel);
    }
    public void InitClothGroupList()
    {
        // Clearing and refreshing first empties the grid, and the panel is scrolled back before
        // one entry per group in ClothGroupData is added.
        m_DragGrid.ClearData();
        m_DragGrid.RefreshGrid();
        m_DragPanel.ResetPosition();
        List<ClothGroupInfo> listGroup = ClothGroupData.m_listClothGroup;
		for(int i = 0; i < listGroup.Count; i++)
        {
            m_DragGrid.AddData(listGroup[i]);
        }
        m_DragGrid.RefreshGrid();
    }
	public void RefreshClothGroupList()
	{
		// Refreshes without new data; each visible cell decides in OnCellShow whether to redraw.
		m_DragGrid.RefreshGrid();
	}
}
