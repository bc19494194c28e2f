/*
 * A swipeable two-slot carousel for choosing between the gold and M-coin magic arrays. Button
 * clicks or a long enough horizontal drag call MoveByIndex, which springs the panel to the chosen
 * slot while a collider blocks input. MoveByIndex also sends a PlayMaker event. FinishMove then
 * resets the drag state and tells MagicArray_ControlWnd to show array id index + 1. Dragging is
 * ignored until the first button choice has finished.
 */
using UnityEngine;
using static PrideLor.Client.Data.StaticData;

public class MagicArray_MagicList : MonoBehaviour
{
    enum MoveDir : byte
    {
        None    = 0,
        Left    = 1,
        Right   = 2,
    }

	[SerializeField]
	MagicArray_ControlWnd			m_Control;

	[SerializeField]
	UIDraggablePanel				m_DragPanel;

	[SerializeField]
	UISimpleGrid					m_SimpleGrid;

	[SerializeField]
	UISprite						m_SpriteTitle;

	[SerializeField]
	BoxCollider						m_ColliderBlock;

	[SerializeField]
	PlayMakerFSM 					m_FsmButtonCtrl;

	MoveDir							m_eMoveDir;

	/// <summary>
	/// A release counts as a swipe only when the drag distance gathered in m_nDragDuration exceeds
	/// this threshold.
	/// </summary>
	float							m_nMinDragAmount = 50.0f;

	float							m_nDragDuration = 0f;

	bool							m_bIsDraging = false;

	bool							m_bIsMoving = false;

	/// <summary>
	/// True until the first move finishes; it picks the first-choice FSM events and disables
	/// dragging.
	/// </summary>
	bool						    m_bFirstChoose = true;

	ushort							m_nCurIndex;

	/// <summary>
	/// Set by callers before MoveByIndex, sent only when the panel actually moves, and cleared in
	/// FinishMove.
	/// </summary>
	string							m_strFsmEvent = string.Empty;

	ushort							m_nMaxCount = 2;

	SpringPanel						m_SpringPanel;

	public void InitMagicArrayList()
	{
		m_SpriteTitle.gameObject.SetActive(true);

		m_eMoveDir = MoveDir.None;

		m_nMinDragAmount = 50.0f;

		m_nDragDuration = 0f;

		m_bIsDraging = false;

		m_bIsMoving = false;

		m_bFirstChoose = true;

		m_strFsmEvent = string.Empty;

		// 2 lies outside the valid slots 0 and 1, so the first choice always differs from it and
		// always triggers a spring move.
		m_nCurIndex = 2;

		m_nMaxCount = 2;

		m_DragPanel.cachedTransform.localPosition = Vector3.zero;

		// 重新计算Clip范围
	    UIPanel panel = m_DragPanel.GetComponent<UIPanel>();
	    if (panel != null)
	    {
	        panel.clipRange = new Vector4(0f, 0f, 800f, 480f);
	    }

		// The panel is first reset to zero and then shifted left by half a cell width.
		Vector3 v3Move = new Vector3(-(m_SimpleGrid.CellWidth / 2), 0, 0);

		m_DragPanel.MoveRelative(v3Move, true);

		m_FsmButtonCtrl.SendEvent("Reset");
	}

	void MoveByIndex(ushort index)
	{
		m_bIsMoving = true;

		if(index < 0)
		{
			index = 0;
		}

		// Indexes past the last slot are clamped. Example: Left at index 0 wraps (ushort)(0 - 1)
		// to 65535, which is clamped to 1.
		if(index >= m_nMaxCount)
		{
			index = (ushort)(m_nMaxCount - 1);
		}

		// The index is updated before the spring finishes, because FinishMove reads m_nCurIndex to
		// pick the array id. Choosing the current slot skips the animation and finishes at once.
		if(index != m_nCurIndex)
		{
			m_ColliderBlock.gameObject.SetActive(true);

			Vector3 v3Move = new Vector3(-(m_SimpleGrid.CellWidth * index), 0, 0);

			m_SpringPanel = SpringPanel.Begin(m_DragPanel.gameObject, v3Move, 10f);

			m_SpringPanel.onFinished = FinishMove;

			m_FsmButtonCtrl.SendEvent(m_strFsmEvent);

			m_nCurIndex = index;
		}
		else
		{
			FinishMove();
		}
	}

	void FinishMove()
	{
		m_ColliderBlock.gameObject.SetActive(false);

		m_eMoveDir = MoveDir.None;

		m_nMinDragAmount = 50.0f;

		m_nDragDuration = 0f;

		m_bIsDraging = false;

		m_bIsMoving = false;

		m_bFirstChoose = false;

		m_strFsmEvent = string.Empty;

		// Slot 0 shows array 1 and slot 1 shows array 2.
		ushort id = (ushort)(m_nCurIndex + 1);

		m_Control.ShowMagicArrayInfo(id);
	}

	void OnClickLeftBtn()
	{
		ushort index = (ushort)(m_nCurIndex - 1);

		MoveByIndex(index);
	}

	void OnClickRightBtn()
	{
		ushort index = (ushort)(m_nCurIndex + 1);

		MoveByIndex(index);
	}

	void OnClickGoldArrayBtn()
	{
		GlobalFunc.SendUmengEventName("jinquan_mfz_click");

		m_SpriteTitle.gameObject.SetActive(false);

		if(m_Control != null && PrideLor.Client.Logic.Guide.NewGuideData.m_CurrentGuideStep == PrideLor.Client.Logic.Guide.NewGuideStep.GuideMagicArray)
		{
			m_Control.ChangeToPreStep();

			m_Control.ShowNewGuideArrow();
		}

		// The FSM event differs depending on whether this is the first choice made since
		// InitMagicArrayList.
		if(m_bFirstChoose)
		{
			m_strFsmEvent = "FirstChooseGlod";
		}
		else
		{
			m_strFsmEvent = "MoveToGold";
		}

		ushort index = (ushort)MagicArray_Data.ECoinType.Gold;

		MoveByIndex(index);
	}

	void OnClickMBArrayBtn()
	{
		GlobalFunc.SendUmengEventName("mbi_mfz_click");

		m_SpriteTitle.gameObject.SetActive(false);

		if(m_Control != null && PrideLor.Client.Logic.Guide.NewGuideData.m_CurrentGuideStep == PrideLor.Client.Logic.Guide.NewGuideStep.GuideMagicArray)
		{
			m_Control.ChangeToNextStep();

			m_Control.ShowNewGuideArrow();
		}

		if(m_bFirstChoose)
		{
			m_strFsmEvent = "FirstChooseMB";
		}
		else
		{
			m_strFsmEvent = "MoveToMB";
		}

		ushort index = (ushort)MagicArray_Data.ECoinType.MCoin;

		MoveByIndex(index);

        PrideLor.Client.Common.Messengers.Messenger.Broadcast("NewGuide_OpenMbMagic");
	}

	void OnPress(bool pressed)
	{
		if(!pressed)
		{
			bool bMove = false;

			ushort index = m_nCurIndex;

			// A swipe moves only toward the other slot: a Left drag from slot 1 goes to Gold, and
			// a Right drag from slot 0 goes to MCoin. Any other combination keeps the current
			// index.
			if(!m_bIsMoving &&  m_nDragDuration > m_nMinDragAmount && m_eMoveDir != MoveDir.None)
			{
				if(m_eMoveDir == MoveDir.Left && m_nCurIndex == 1)
				{
					index = (ushort)MagicArray_Data.ECoinType.Gold;

					m_strFsmEvent = "MoveToGold";

					GlobalFunc.SendUmengEventName("jinquan_mfz_slide");
				}
				else if(m_eMoveDir == MoveDir.Right && m_nCurIndex == 0)
				{
					index = (ushort)MagicArray_Data.ECoinType.MCoin;

					m_strFsmEvent = "MoveToMB";

					GlobalFunc.SendUmengEventName("mbi_mfz_slide");
				}
				else
				{
					index = m_nCurIndex;
				}

				if(index != m_nCurIndex)
				{
					bMove = true;
				}
			}

			// The drag state and distance are reset on every release, whether or not a move
			// happens.
			m_bIsDraging = false;

			m_nDragDuration = 0f;

			if(bMove)
			{
				MoveByIndex(index);
			}
		}
	}

	void OnDrag(Vector2 delta)
	{
		// The direction is fixed by the first non-zero delta of a drag and kept until release; a
		// positive x delta counts as Left.
		if(!m_bFirstChoose && !m_bIsDraging && !m_bIsMoving)
		{
			if(delta.x > 0)
			{
				m_bIsDraging = true;

				m_eMoveDir = MoveDir.Left;
			}
			else if(delta.x < 0)
			{
				m_bIsDraging = true;

				m_eMoveDir = MoveDir.Right;
			}
			else
			{
				m_bIsDraging = false;

				m_eMoveDir = MoveDir.None;

				m_nDragDuration = 0f;
			}
		}

	    // The distance builds up on every drag event, even while moving or before the first
	    // choice, and is cleared only on release or on a zero delta that starts a drag.
	    m_nDragDuration += delta.magnitude;
	}
}
