/*
 * Drives the puzzle browser. It fills a draggable grid with every PuzzleInfo from PuzzleData and
 * moves the panel one cell per left/right click. It keeps the labels, arrow buttons, completion
 * date and item counts in step with the current index. A full-screen block collider is enabled
 * while the panel springs or the finish particles play, so input is held off until FinishMove or
 * Update releases it. Finishing the shown puzzle delays the reward callback until the particle
 * effect ends. Finishing any other puzzle calls it at once.
 */
using System.Collections.Generic;

using UnityEngine;

using PrideLor.Client.Network;
using PrideLor.Client.Network.Puzzle;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Puzzle;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Data.Tips;

using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Item;

public class PuzzleUI_PuzzleList : MonoBehaviour
{
	public delegate void OnFinished(RewardWndParam param);

	[SerializeField]
	private Vector3 m_Shifting = Vector3.zero;

	[SerializeField]
	private PuzzleUI_Control m_Control = null;
	[SerializeField]
	private UIDraggablePanel m_Panel = null;
	[SerializeField]
	private UIDraggableGrid m_Grid = null;
	[SerializeField]
	private UIImageButton m_BtnLeft = null;
	[SerializeField]
	private UIImageButton m_BtnRight = null;
	[SerializeField]
	private BoxCollider m_Block = null;

	[SerializeField]
	private UILabel m_PuzzleId = null;
	[SerializeField]
	private UILabel m_PuzzleName = null;

	[SerializeField]
	private UILabel m_Complete = null;
	[SerializeField]
	private UILabel m_Count = null;
	[SerializeField]
	private UILabel m_Remind = null;

	[SerializeField] private ParticleSystem m_FinishPar = null;

	private List<PuzzleInfo> m_PuzzleList = new List<PuzzleInfo>();
	private int m_CurPuzzleIndex = 0;

	private SpringPanel m_SpringPanel = null;

	/// <summary>
	/// Callback and argument stored by FinishPuzzle and invoked either immediately or from Update
	/// after the effect stops.
	/// </summary>
	public OnFinished onFinished;
	public RewardWndParam onFinishedParam;
	private bool m_IsFinish = false;

	/// <summary>
	/// The starting index is stored without clamping, so it must be valid for
	/// PuzzleData.m_PuzzleList. Panel position and labels are set later, when that cell reports its
	/// texture load through OnCellLoadFinish.
	/// </summary>
	public void InitPuzzleList(int index)
	{
        m_FinishPar.playOnAwake = false;
        m_FinishPar.Stop();
		m_Grid.ClearData();

		m_PuzzleList = PuzzleData.m_PuzzleList;
		for (int i = 0; i < m_PuzzleList.Count; i++ )
		{
			m_Grid.AddData(m_PuzzleList[i]);
		}

		m_Grid.RefreshGrid();
		m_CurPuzzleIndex = index;
	}

	public void OnCellLoadFinish(PuzzleInfo item)
	{
		// Only the cell for the current puzzle moves the panel. Loads of neighbouring cells are
		// ignored.
		if (item == m_PuzzleList[m_CurPuzzleIndex])
		{
			AdjustDargPanel();
		}
	}

	public void OpenPiece(int puzzle, int piece)
	{
		// Cells are matched by puzzle id rather than grid position, so only the first matching
		// active cell is updated.
		PuzzleUI_PuzzleItem[] gridItems = m_Grid.GetComponentsInChildren<PuzzleUI_PuzzleItem>();
		for (int i = 0, icount = gridItems.Length; i < icount; ++i)
		{
			PuzzleUI_PuzzleItem item = gridItems[i];
			if (item != null)
			{
				if (item.m_PuzzleInfo != null && puzzle == item.m_PuzzleInfo.m_PuzzleID)
				{
					item.OpenPiece(piece);
					break;
				}
			}
			else
			{
				Debug.LogError("PuzzleUI_PuzzleList OpenPiece failed.PuzzleUI_PuzzleItem can not be null.");
			}
		}
		
		// The item counts and reminder are refreshed for the current puzzle even if no cell
		// matched.
		SetInfo();
	}

	public void FinishPuzzle(int puzzle, OnFinished finish, RewardWndParam param)
	{
		onFinished = finish;
        onFinishedParam = param;
        // Only a puzzle currently on screen gets the particle effect. m_IsFinish makes Update wait
        // for it to stop.
        if (puzzle == m_PuzzleList[m_CurPuzzleIndex].m_PuzzleID)
		{
			m_IsFinish = true;
			m_Block.gameObject.SetActive(true);
			m_FinishPar.Play();
		}
		else if (onFinished != null)
		{
			onFinished(onFinishedParam);
		}
	}

	void Awake()
	{
		m_Grid.InitOffset(m_Shifting);

		// The control is attached first, matching the cast of attachData[0] in
		// PuzzleUI_PuzzleItem.OnCellCreate.
		m_Grid.AttachData(m_Control);
		m_Grid.AttachData(this);
	}

	void Update()
	{
		// Runs once per finish. The flag is cleared before the callback, so a callback that
		// finishes again is not lost.
		if (m_IsFinish == true && m_FinishPar.isPlaying == false)
		{
			m_IsFinish = false;
			m_Block.gameObject.SetActive(false);
			if (onFinished != null)
			{
				onFinished(onFinishedParam);
			}
		}
	}
	
	/// <summary>
	/// The target is clamped to the list. For example, with 3 puzzles, index 5 becomes 2 and -1
	/// becomes 0. Clamping to the current index skips the animation and only refreshes the display.
	/// </summary>
	private void MoveByIndex(int index)
	{
		if (index < 0)
		{
			index = 0;
		}
		if (index >= m_PuzzleList.Count)
		{
			index = m_PuzzleList.Count - 1;
		}

		if (index != m_CurPuzzleIndex)
		{
			m_Block.gameObject.SetActive(true);

			// Cells sit side by side, so with a cell width of 400, index 2 moves the panel to x =
			// -800.
			Vector3 targetPos = new Vector3(-(m_Grid.CellWidth * index), 0.0f, 0.0f);
			m_SpringPanel = SpringPanel.Begin(m_Panel.gameObject, targetPos, 10.0f);
			// The block stays active until the spring reports completion through FinishMove.
			m_SpringPanel.onFinished = FinishMove;

			m_CurPuzzleIndex = index;
		}
		else
		{
			FinishMove();
		}
	}

	private void FinishMove()
	{
		m_Block.gameObject.SetActive(false);

		// Left is shown only past the first puzzle and right only before the last one.
		m_BtnLeft.gameObject.SetActive(0 < m_CurPuzzleIndex);
		m_BtnRight.gameObject.SetActive(m_PuzzleList.Count - 1 > m_CurPuzzleIndex);

		// The displayed number is one-based.
		m_PuzzleId.text = (m_CurPuzzleIndex + 1).ToString();
		m_PuzzleName.text = m_PuzzleList[m_CurPuzzleIndex].m_PuzzleName;

		SetInfo();
	}

	private void SetInfo()
	{
		// A completion time of zero or less means unfinished, and the date line is left empty.
		if (m_PuzzleList[m_CurPuzzleIndex].m_CompleteTime > 0)
		{
			string date = CommonFunc.GetDateTimeByInt32From1970(m_PuzzleList[m_CurPuzzleIndex].m_CompleteTime).ToString("yyyy-MM-dd");
			m_Complete.text = SystemTips.GetTipsContent("Puzzle_CompleteTime", new string[]{string.Empty, date});
		}
		else
		{
			m_Complete.text = string.Empty;
		}
		m_Count.text = SystemTips.GetTipsContent("Puzzle_Count");

		string normalItem = string.Empty;
		uint normalCount = 0;
		CItemInfo info = ItemDataMgr.GetByID(m_PuzzleList[m_CurPuzzleIndex].m_NormalItem.m_nItemID);
		if (info != null)
		{
			normalItem = info.m_strName;
			normalCount = CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(m_PuzzleList[m_CurPuzzleIndex].m_NormalItem.m_nItemID);

			// Appends " name x count" for the normal item only when its definition exists.
			string arg = " " + normalItem + "x" + normalCount.ToString();
			m_Count.text += arg;
		}

		string specialItem = string.Empty;
		uint specialCount = 0;
		CItemInfo specialInfo = ItemDataMgr.GetByID(m_PuzzleList[m_CurPuzzleIndex].m_SpecialItem.m_nItemID);
		// The special item count is listed only when the puzzle requires some of it.
		if (specialInfo != null &&
		    m_PuzzleList[m_CurPuzzleIndex].m_SpecialItem.m_nCount > 0)
		{
			specialItem = specialInfo.m_strName;
			specialCount = CommonLogicData.MainPlayer.RoleItem.GetAllItemTotalCount(m_PuzzleList[m_CurPuzzleIndex].m_SpecialItem.m_nItemID);

			string arg = "     " + specialItem + "x" + specialCount.ToString();
			m_Count.text += arg;
		}

		string remindStr = string.Empty;
		// Reminder text choice: Puzzle_Remind_1 names both items and counts, Puzzle_Remind_2 only
		// the normal item.
		if (m_PuzzleList[m_CurPuzzleIndex].m_SpecialItem.m_nCount > 0)
		{
			remindStr = SystemTips.GetTipsContent("Puzzle_Remind_1", 
			                                      new string[]{string.Empty, 
			                                      	normalItem,
				                                    m_PuzzleList[m_CurPuzzleIndex].m_NormalItem.m_nCount.ToString(),
				                                    specialItem,
				                                    m_PuzzleList[m_CurPuzzleIndex].m_SpecialItem.m_nCount.ToString()});
		}
		else
		{
			remindStr = SystemTips.GetTipsContent("Puzzle_Remind_2", 
			                                      new string[]{string.Empty, 
			                                      	normalItem,
				                                    m_PuzzleList[m_CurPuzzleIndex].m_NormalItem.m_nCount.ToString()});
		}
		m_Remind.text = remindStr;
	}

	private void OnClickLeftBtn()
	{
		MoveByIndex(m_CurPuzzleIndex - 1);
	}

	private void OnClickRightBtn()
	{
		MoveByIndex(m_CurPuzzleIndex + 1);
	}

	private void OnClickPuzzleName()
	{
		// Opens the reward window for the current puzzle with its reward items and gold coin
		// amount.
		RewardWndParam param = new RewardWndParam();
		param.m_type = RewardWndType.PuzzleInfo;
		param.m_str = m_PuzzleList[m_CurPuzzleIndex].m_PuzzleName;
		param.SetReward<RewardItemElem>(m_PuzzleList[m_CurPuzzleIndex].m_Reward);
		param.AddMoney(Money_Type.GoldCoin, (uint)m_PuzzleList[m_CurPuzzleIndex].m_Money);
		UIMgr.ShowUISync(UIFlag.ui_reward, param);
	}

	private void AdjustDargPanel()
	{
		// Unlike MoveByIndex, this springs faster (strength 15) and refreshes labels immediately
		// without enabling the block.
		Vector3 targetPos = new Vector3(-(m_Grid.CellWidth * m_CurPuzzleIndex), 0.0f, 0.0f);
		m_SpringPanel = SpringPanel.Begin(m_Panel.gameObject, targetPos, 15.0f);
		FinishMove();
	}

	public void ResetPanelPos()
	{
		m_Panel.ResetPosition();
	}
}
