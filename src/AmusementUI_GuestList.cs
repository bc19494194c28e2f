/*
 * Fills the draggable guest grid from AmusementData: Awake hands the grid its offset and attaches
 * the control and drag panel that each created row receives, and InitGuestList rebuilds the rows
 * from the current guest IDs.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Network.Amusement;

public class AmusementUI_GuestList : MonoBehaviour
{
	[SerializeField]
	private AmusementUI_Control m_Control;
	[SerializeField]
	private UIDraggablePanel m_DragPanel;
	[SerializeField]
	private UIDraggableGrid m_GuestGrid;
	[SerializeField]
	private Vector3 m_Shifting = Vector3.zero;
		
	private void Awake()
	{
		m_GuestGrid.InitOffset(m_Shifting);
		
		m_GuestGrid.AttachData(m_Control);
		m_GuestGrid.AttachData(m_DragPanel);
	}
	
	public void InitGuestList()
	{
		// The grid is emptied and redrawn before the panel position is reset, so old rows don't
		// stay visible during the rebuild.
		m_GuestGrid.ClearData();
		m_GuestGrid.RefreshGrid();
		m_DragPanel.ResetPosition();
				
		m_GuestGrid.SetCacheLine(20);
		
		//刷新
		System.Collections.Generic.List<uint> listIDs = AmusementData.ListIDs;
		for(int i=0;i<listIDs.Count;++i)
		{
			// IDs without a guest record are logged and skipped, so the grid can hold fewer rows
			// than ListIDs.
			AmusementPlayer info = AmusementData.GetAmusementGuestById(listIDs[i]);
			if(info != null)
			{
				m_GuestGrid.AddData(info);
			}
			else
			{
				Debug.LogError("AmusementUI_GuestList InitGuestList, AmusementData No Player Info : " + listIDs[i]);
			}
		}
		// A second refresh draws the rows added above.
		m_GuestGrid.RefreshGrid();
	}
}
