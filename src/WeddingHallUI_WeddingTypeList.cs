/*
 * Builds the list of wedding room types in a draggable grid. Awake sets the cell offset and
 * attaches the create control and then the drag panel, in that order, as the data each cell
 * receives. InitRoomTypeList empties the grid and scrolls back, then adds every room type from
 * WeddingRoomMgr and refreshes the grid again to show them. ClearRoomTypeList does only the
 * emptying part.
 */
using UnityEngine;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Couple;
using System.Collections.Generic;

public class WeddingHallUI_WeddingTypeList : MonoBehaviour
{
	[SerializeField]
    private WeddingHallUI_Create m_Control = null;
	[SerializeField]
	private UIDraggablePanel m_DragPanel = null;
	[SerializeField]
    private UIDraggableGrid m_TypeGrid = null;
    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;
    Vector3 mScale = Vector3.zero;

    void Awake()
    {
        m_TypeGrid.InitOffset(m_Shifting);
		m_TypeGrid.AttachData(m_Control);						// 为网格附加数据
        m_TypeGrid.AttachData(m_DragPanel);
        mScale.x = Mathf.Approximately(m_DragPanel.scale.x, 0) ? 0 : 1;
        mScale.y = Mathf.Approximately(m_DragPanel.scale.y, 0) ? 0 : 1;
    }
	
	public void InitRoomTypeList()
    {
		m_TypeGrid.ClearData();
		m_TypeGrid.RefreshGrid();
		m_DragPanel.ResetPosition();
		
		List<WeddingRoomSceneInfo> roomTypeList = WeddingRoomMgr.GetAllWeddingRoomType();
		for (int i = 0; i < roomTypeList.Count; ++i) 
        {
			m_TypeGrid.AddData(roomTypeList[i]);			// 添加数据导致网格内容进入缓存
		}
		m_TypeGrid.RefreshGrid();
	}

    public void ClearRoomTypeList()
    {
		m_TypeGrid.ClearData();
		m_TypeGrid.RefreshGrid();
		m_DragPanel.ResetPosition();
    }
}
