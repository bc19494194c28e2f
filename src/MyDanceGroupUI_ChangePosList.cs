/*
 * Configures the draggable grid that feeds the position cells and fills it with position ids from
 * 3 down to 0.
 */
using PrideLor.Client.Logic.DanceGroup;
using UnityEngine;

public class MyDanceGroupUI_ChangePosList : MonoBehaviour {
	#region UI Value
	[SerializeField]private MyDanceGroupUI_ChangePos m_Control;
	[SerializeField]private UIDraggablePanel m_DragPanel;
	[SerializeField]private UIDraggableGrid m_PosGrid;
	
	[SerializeField]private Vector3 m_Shifting = Vector3.zero;
	#endregion
	
	private Vector3 mScale = Vector3.zero;
	
	private void Awake() {
		// Attach order fixes the indices that cells read in OnCellCreate.
		this.m_PosGrid.InitOffset(m_Shifting);
		this.m_PosGrid.AttachData(m_Control);
		this.m_PosGrid.AttachData(m_DragPanel);
		mScale.x = Mathf.Approximately(m_DragPanel.scale.x, 0) ? 0 : 1;
		mScale.y = Mathf.Approximately(m_DragPanel.scale.y, 0) ? 0 : 1;
	}

	/// 动画结束时开关面板
	private void OnEventFinish(bool isShow) {
		// Called when the open or close animation finishes, enabling or disabling the panel's
		// rendering.
		UIPanel panel = m_DragPanel.GetComponent<UIPanel>();
		if (panel != null) {
			panel.enabled = isShow;
		}
	}

	public void InitPosList() {
		// The grid is emptied and refreshed and the scroll position reset before the new data goes
		// in.
		this.m_PosGrid.ClearData();
		this.m_PosGrid.RefreshGrid();
		this.m_DragPanel.ResetPosition();
		
		// Adds 3, 2, 1, 0, so the highest id is listed first.
		for (int i = 3; i >= 0; i--) {
			this.m_PosGrid.AddData(i);
		}
		this.m_PosGrid.RefreshGrid();
	}
}
