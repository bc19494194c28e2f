/*
 * Drives a horizontally paged, looping carousel of hot activity pictures. Update advances one page
 * about every five seconds while there are two or more pictures and nothing is pressed, paused or
 * moving. OnDrag records swipe direction and distance and pauses auto-advance. On release, OnPress
 * either treats the gesture as a click and messages m_Control, or pages by one with wraparound.
 * MovePicture springs the panel to the target page, rebuilds the list to return to page 0, or
 * jumps straight to the last page, and FinishMove clears the moving state.
 */
using UnityEngine;
using System.Collections.Generic;

using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Activity;

/// <summary>
/// 活动图片滚动列表
/// </summary>
public class ActivityUI_PictureList : MonoBehaviour
{
	[SerializeField]
	private ActivityControl m_Control;
	[SerializeField]
	UIDraggablePanel m_DragPanel;
	[SerializeField]
	UIDraggableGrid m_PicGrid;			
	[SerializeField]
	Vector3 m_Shifting = Vector3.zero;			//所有Item的偏移量
	[SerializeField]
	float m_MinDragAmount = 50f;				//拖动最小临界值

	/// <summary>
	/// Hot activity entries in page order, indexed by m_index; stays empty until InitPictureList
	/// fills it.
	/// </summary>
	List<HotActivityInfo> m_HotActivityList
		= new List<HotActivityInfo>();

	 /// <summary>
	 /// Current page, kept in 0..Count-1 by the wraparound in Update and OnPress; SetIndexByType
	 /// can also set it.
	 /// </summary>
	 public int m_index = 0;
	//时间记录
	float m_ChangeTime = 0.0f;
	bool m_StopMove = false;
	//is dragging
	bool m_IsDrag = false;
	//is press
	bool m_IsPress = false;
	//is moving
	bool m_IsMoving = false;
	// drag duration
	float m_DragDuration = 0f;
	// press duration 
	float m_PressDuration = 0f;

	/// <summary>
	/// Spring animating the panel to a page; a drag disables it and release re-enables it if the
	/// move is unfinished.
	/// </summary>
	SpringPanel m_sp = null;

	private MoveDir m_MoveDir = MoveDir.None;
	private enum MoveDir : byte
	{
		None,
		Next,
		Previous,
	}

	/// <summary>
	/// Attaches both the activity control and this list to the grid so grid items can reach them.
	/// </summary>
	void Awake()
	{
		// 初始化物品格子
		m_PicGrid.InitOffset( m_Shifting );
		m_PicGrid.AttachData( m_Control );
		m_PicGrid.AttachData( this );		
	}

	void Update()
	{
		if ( m_IsPress == true )
		{
			m_PressDuration += Time.deltaTime;		
		}
		else
		{
			if ( m_HotActivityList.Count > 1 && m_StopMove == false && m_IsMoving == false)
			{
				m_ChangeTime += Time.deltaTime;
				
				if (m_ChangeTime!=0.0f)
				{
					// Fires once the accumulated time reaches five whole seconds; zeroing it
					// restarts the count. Example: with 3 pictures at index 2, the index wraps to
					// 0.
					if ((int)m_ChangeTime==5)
					{
						m_ChangeTime=0;
						
						if (m_index<m_HotActivityList.Count-1)
						{	
							m_index++;
						}
						else 
						{
							m_index=0;	
						}
						MovePicture( m_index );
					}
				}
			}
		}
	}

	//图片拖动
	private void OnDrag( Vector2 delta )
	{
		// Direction is decided only on the first drag event of a gesture; later events only add
		// distance.
		if ( m_IsDrag == false )
		{
			// 如果方向发生改变
			if ( delta.x > 0.0f )
			{
				// 如果之前正在移动，并且移动方向相反则完成移动 
				if ( m_IsMoving == true && m_MoveDir == MoveDir.Previous )
				{
					// A rightward drag while a move toward the previous page is under way clears
					// direction and distance, so release starts no further page change.
					m_MoveDir = MoveDir.None;
					m_DragDuration = 0.0f;
				}
				else
				{
					// A rightward drag (positive x) requests the previous page, and halting the
					// spring lets the finger hold the panel.
					m_MoveDir = MoveDir.Previous;
					
					// stop spring
					if ( m_sp != null )
					{
						m_sp.enabled = false;
					}
				}
			}
			else if ( delta.x < 0.0f )
			{
				// 如果之前正在移动，并且移动方向相反则完成移动 
				if ( m_IsMoving == true && m_MoveDir == MoveDir.Next )
				{
					m_MoveDir = MoveDir.None;
					m_DragDuration = 0.0f;
				}
				else
				{
					m_MoveDir = MoveDir.Next;
					
					// stop spring
					if ( m_sp != null )
					{
						m_sp.enabled = false;
					}
				}
			}
			else
			{
				// stop
				m_MoveDir = MoveDir.None;
				m_DragDuration = 0.0f;
			}
		}
		
		m_IsDrag = true;
		
		// Sum of delta magnitudes, compared with m_MinDragAmount on release.
		m_DragDuration += delta.magnitude;
		StopMovePic();
	}

	// 按下
	private void OnPress( bool pressed )
	{
		m_IsPress = pressed;

		if ( pressed == false )
		{	
			//如果移动的范围不大或者拖动的距离不大,并且按下时间不长就当是点击处理
			if ( m_IsDrag == false && m_PressDuration < 1.0f)
			{
				if ( m_HotActivityList.Count > 0
					&& m_index >= 0
					&& m_index < m_HotActivityList.Count )
				{
					// A valid index sends the current entry's activity type. An empty list or
					// out-of-range index sends OnActivateGift instead.
					m_Control.SendMessage( "OnClickPicture", m_HotActivityList[ m_index ].m_ActivityType, SendMessageOptions.DontRequireReceiver );
				}
				else
				{					
					m_Control.SendMessage( "OnActivateGift", SendMessageOptions.DontRequireReceiver );
				}
			}
			else if (m_DragDuration > m_MinDragAmount && m_MoveDir != MoveDir.None)
			{
				int oldIndex = m_index;
				
				// 偏移量足够换页
				if ( m_MoveDir == MoveDir.Next )
				{
					// Example: with 3 pictures, Next from index 2 gives 3, which wraps to 0, and
					// Previous from 0 gives 2. With one picture the index wraps to itself and no
					// move starts.
					m_index = m_index + 1;
					if ( m_index >= m_HotActivityList.Count )
					{
						m_index = 0;
					}
				}
				else if ( m_MoveDir == MoveDir.Previous )
				{
					m_index = m_index - 1;
					if ( m_index < 0 )
					{
						m_index = m_HotActivityList.Count - 1;
					}
				}
				
				if ( m_index != oldIndex )
				{
					MovePicture( m_index );
				}
			}
			
			// resume a spring that was halted by the drag
			if ( m_IsMoving == true && m_sp != null && m_sp.enabled == false )
			{
				m_sp.enabled = true;
			}

			// unselect
			m_IsDrag = false;
			m_DragDuration = 0f;
			m_PressDuration = 0f;

			// Auto-advance resumes from a zeroed timer, since any drag reset it through
			// StopMovePic.
			StartMovePic ();
		}
	}


	// 移动完成
	private void FinishMove()
	{
		m_IsMoving = false;
		m_MoveDir = MoveDir.None;
	}
	
	/// <summary>
	/// 移动至第几个图片
	/// </summary>
	/// <param name="index"> 第几页 </param>
	public void MovePicture( int index)
	{
		m_IsMoving = true;
		
		// 如果移动至第一页,则重新初始化
		if ( index == 0 && m_MoveDir != MoveDir.Previous)
		{
			// Rebuilding resets the panel to its start and clears m_IsMoving without animating.
			InitPictureList();
		}
		else if ( index == m_HotActivityList.Count - 1 && m_MoveDir == MoveDir.Previous )
		{
			//手动处理循环
			Vector3 position = new Vector3( -1 * ( m_PicGrid.CellWidth * index ), 0, 0 );
			// Going backward from page 0 to the last page shifts the panel relatively by
			// -CellWidth*index instead of springing. For example, CellWidth 200 and index 3 give
			// -600 on x. The move finishes at once.
			m_DragPanel.MoveRelative( position, true );			
			FinishMove();
		}
		else
		{
			Vector3 position = new Vector3( -1 * ( m_PicGrid.CellWidth * index ), 0, 0 );			
			// Springs to the absolute page position -CellWidth*index with strength 10; FinishMove
			// runs when it settles.
			m_sp = SpringPanel.Begin( m_DragPanel.gameObject, position, 10.0f );
			m_sp.onFinished = this.FinishMove;
		}
	}

	/// <summary>
	/// 初始显示图片列表
	/// </summary>
	public void InitPictureList()
	{
		// Clears and redraws the grid and resets the panel before reloading, so the first page is
		// shown.
		m_PicGrid.ClearData();
		m_PicGrid.RefreshGrid();
		m_DragPanel.ResetPosition();

		m_HotActivityList = AllActivityData.m_HotActList;

		int count = m_HotActivityList.Count;
		//重置当前显示个数
		m_PicGrid.SetCacheLine( count );

		for ( int i = 0; i < count; ++i )
		{		
			m_PicGrid.AddData( m_HotActivityList[ i ] );
		}
		m_PicGrid.RefreshGrid();

		m_IsMoving = false;
	}

	//图片自动移动
	public void StartMovePic()
	{
		m_StopMove = false;
	}

	//图片停止移动
	public void StopMovePic()
	{
		m_StopMove = true;
		m_ChangeTime = 0;
		
	}

	/// <summary>
	/// Points m_index at the first entry with the given type and restarts the auto-advance timer.
	/// Without a match nothing changes, and the panel is not moved.
	/// </summary>
	public void SetIndexByType( byte type )
	{
		for ( int i = 0; i < m_HotActivityList.Count; ++i )
		{
			if ( type == m_HotActivityList[ i ].m_ActivityType )
			{
				m_index = i;
				m_ChangeTime = 0f;
				break;
			}
		}
	}
}
