/*
 * One cell of the position list. The grid calls OnCellCreate once with its attached data, wiring
 * the button to the dialog and the drag content to the panel, and calls OnCellShow on each refresh
 * with a position id; the dialog reads m_Position and m_Title when the cell is clicked.
 */
using System.Collections.Generic;
using PrideLor.Client.Logic.DanceGroup;
using UnityEngine;

public class MyDanceGroupUI_ChangePosItem : MonoBehaviour {
	#region UI Value
	[SerializeField]private UILabel m_PosTitle;			// 职位名称
	[SerializeField]private UIButtonMessage m_Button;	// 按钮
	[SerializeField]private UIDragPanelContents m_DragContent;	// 拖拽内容
	#endregion
	private MyDanceGroupUI_ChangePos m_Control;
	public byte m_Position;
	public string m_Title = string.Empty;
	
	private void SetPositionTitle(byte pos, string title) {
		m_PosTitle.text = title;
		m_Position = pos;
		m_Title = title;
	}

	/// <summary>
	/// 用于初始化
	/// 可以加入一些在Cell创建时只需要初始化一次的代码
	/// </summary>
	private void OnCellCreate(List<object> attachData) {
		// Index order follows the AttachData calls in MyDanceGroupUI_ChangePosList.Awake: the
		// dialog first, the drag panel second.
		m_Control = (MyDanceGroupUI_ChangePos)attachData[0];
		m_Button.target = m_Control.gameObject;
		UIDraggablePanel panel = (UIDraggablePanel)attachData[1];
		m_DragContent.draggablePanel = panel;
	}

	private void OnCellAdd() {
		GlobalFunc.SetFont(this.gameObject);
	}
	
	/// 每次在Grid刷新时被调用的方法
	private void OnCellShow(object refreshData) {
		// The data is the boxed int added by InitPosList and is narrowed to byte here.
		int candidateHeightId = (int)refreshData;
		string title = MyDanceGroupData.GetPositionTitle((byte)candidateHeightId);
		
		// The label is rewritten only when the id or the looked-up title differs from what the
		// cell already holds.
		if ((m_Position != candidateHeightId) || (m_Title.CompareTo(title) != 0)) {
			SetPositionTitle((byte)candidateHeightId, title);
		}
	}
}
