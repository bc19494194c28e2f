/*
 * Fills a draggable grid with the agreement strings held by UserAgreementControl, one cell per
 * string. Awake attaches the control and the panel to the grid in that order, so cells read the
 * panel at index 1. InitAgreementItem resets the grid and the scroll position before refilling.
 * AddAgreementItem only replaces the data, without refreshing.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserAgreementList : MonoBehaviour 
{
	[SerializeField]
	private UIDraggableGrid m_DraggableGrid;
	[SerializeField]
	private UIDraggablePanel m_DraggablePanel;
	[SerializeField]
	private UserAgreementControl m_AgreementCtrl;
	[SerializeField]
	private Vector3 m_Shifting = Vector3.zero;
	
	private Vector3 mScale = Vector3.zero;
	public bool mHasInit = false;
	
	void Awake()
	{
		m_DraggableGrid.InitOffset( m_Shifting );
		m_DraggableGrid.AttachData( m_AgreementCtrl );
		m_DraggableGrid.AttachData( m_DraggablePanel );
		// Each axis becomes 1 where the panel scrolls along it and 0 where its scale is about
		// zero. For example, a panel scale of (0, 1) gives (0, 1).
		mScale.x = Mathf.Approximately( m_DraggablePanel.scale.x, 0f ) ? 0f : 1f;
		mScale.y = Mathf.Approximately( m_DraggablePanel.scale.y, 0f ) ? 0f : 1f;
	}
	
	public void InitAgreementItem()
	{
		// Set before the rebuild so callers can tell the list has been filled at least once.
		mHasInit = true;
		
		// The grid is cleared and refreshed before the position reset, so the old cells are gone
		// before scrolling back to the start.
		m_DraggableGrid.ClearData();
		m_DraggableGrid.RefreshGrid();
		
		m_DraggablePanel.ResetPosition();
		
		AddAgreementListData();
		
		// A second refresh builds the cells for the data just added.
		m_DraggableGrid.RefreshGrid();
	}
	
	public void AddAgreementItem()
	{
		m_DraggableGrid.ClearData();
		AddAgreementListData();
	}
	
	private void AddAgreementListData()
	{
		// A null list leaves the grid empty. Otherwise strings are added in list order, one cell
		// each.
		List<string> agreementStr = m_AgreementCtrl.ContentStr;
		int items = 0;
		if( agreementStr != null )
		{
			items = agreementStr.Count;
			for(int i=0; i< items; i++)
			{
				m_DraggableGrid.AddData( agreementStr[i] );
			}
		}
	}
}
