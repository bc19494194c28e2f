/*
 * Fills one cell of the draggable agreement list. OnCellCreate links the cell's drag contents to
 * the shared panel taken from the attached data, and OnCellShow writes the cell's string into the
 * label.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;

public class UserAgreementItem : MonoBehaviour
{
	[SerializeField]
	private UIDragPanelContents m_DragContent;
	[SerializeField]
	private UILabel m_Content;

	private string m_AgreementText;

	void Awake()
	{
		GlobalFunc.SetFont(gameObject);
	}

	private void SetLabelString(string str)
	{
		if(m_Content != null)
		{
			m_Content.text = str;
		}
	}
	
	private void OnCellCreate(List<object> attachData)
	{
		// Index 1 is the panel because UserAgreementList attaches the agreement control first and
		// the panel second.
		UIDraggablePanel panel = (UIDraggablePanel)attachData[1];
		m_DragContent.draggablePanel = panel;
	}
	
	private void OnCellShow(object refreshData)
	{
		string itemData = (string)refreshData;
		// Null strings are ignored, and so is a string equal to m_AgreementText.
		if( itemData != null && m_AgreementText != itemData )
		{
			SetLabelString( itemData );
		}
	}
}
