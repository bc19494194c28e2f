/*
 * Runs the puzzle window. On show it picks the puzzle the list opens at and attaches the photo
 * capture dock; on hide it releases item and puzzle textures. Opening a piece checks the main
 * player's normal and special items, asks for confirmation before spending special items, and then
 * sends the fill request. Success and failure replies, registered in Start, update the list. A
 * reply carrying a completion time builds reward parameters, which the list passes back to
 * CompletePuzzle to show the reward window.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Puzzle;
using PrideLor.Client.Logic.Puzzle;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Tips;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Loader;

public class PuzzleUI_Control : UIWnd
{
	[SerializeField]
	private Glob_HelpCtrl m_HelpUI;
	[SerializeField]
	private PuzzleUI_PuzzleList m_PuzzleList;
	[SerializeField]
	private Transform m_PhotoCaptureDock;

	public override UIFlag UIID
	{
		get { return UIFlag.ui_puzzle; }
	}

	public override void OnShowWnd(WndData wndData)
	{
		SetPuzzleInfo();
		PhotoCaptureControl.AttachPhotoCapture(m_PhotoCaptureDock, false);

		base.OnShowWnd(wndData);
	}

	public override void OnHideWnd()
	{
		PuzzleUI_PuzzleItem[] array = m_PuzzleList.GetComponentsInChildren<PuzzleUI_PuzzleItem>();
		int length = array.Length;
		for (int i = 0; i < length; ++i)
		{
			PuzzleUI_PuzzleItem item = array[i];
			if (item != null)
			{
				item.ReleaseTex();
			}
			else
			{
				Debug.LogError("PuzzleUI_Control OnHideWnd failed.PuzzleUI_PuzzleItem can not be null.");
			}
		}

		// Each puzzle's own texture is released apart from the per-item textures above.
		List<PuzzleInfo> puzzleList = PuzzleData.m_PuzzleList;
		length = puzzleList.Count;
		for (int i = 0; i < length; ++i)
		{
			UIWndLoader.ReleaseTexture(puzzleList[i].m_TextureName);
		}

		PhotoCaptureControl.DettachPhotoCapture();
		m_PuzzleList.ResetPanelPos();

		base.OnHideWnd();
	}

	public void RequestOpenPiece(int puzzle, int piece)
	{
		PlayerBase mainPlayer = CommonLogicData.MainPlayer;
		PuzzleInfo info = PuzzleData.GetPuzzleInfoByID(puzzle);
		if (info != null && mainPlayer != null)
		{
			OpenPieceData msgData = new OpenPieceData();
			msgData.m_Puzzle = info.m_PuzzleID;
			msgData.m_Piece = piece;
			// With enough normal items the request is sent without asking.
			if (mainPlayer.RoleItem.GetAllItemTotalCount(info.m_NormalItem.m_nItemID) >= info.m_NormalItem.m_nCount)
			{
				msgData.m_IsUniversal = false;
				DoOpenPiece(msgData);
			}
			else if (info.m_SpecialItem.m_nCount > 0
				&& mainPlayer.RoleItem.GetAllItemTotalCount(info.m_SpecialItem.m_nItemID) > 0)
			{
				msgData.m_IsUniversal = true;
				string nomoalItemName = string.Empty;
				CItemInfo nomoalItem = ItemDataMgr.GetByID(info.m_NormalItem.m_nItemID);
				if (nomoalItem != null)
				{
					nomoalItemName = nomoalItem.m_strName;
				}

				string specialItemName = string.Empty;
				CItemInfo specialItem = ItemDataMgr.GetByID(info.m_SpecialItem.m_nItemID);
				if(specialItem != null)
				{
					specialItemName = specialItem.m_strName;
				}
				uint specialCount = info.m_SpecialItem.m_nCount;
				// The first argument is left empty; the rest are the normal item name, the special
				// count and the special item name.
				string tips = SystemTips.GetTipsContent("Puzzle_OpenPiece", new string[] { string.Empty, nomoalItemName, specialCount.ToString(), specialItemName });
				TipsBoxMgr.ShowYesNoTipsBox(tips, DoOpenPiece, msgData);
			}
			else
			{
				// With neither enough normal items nor any special items the request is still
				// sent, and a refusal comes back through OnOpenPieceFail.
				msgData.m_IsUniversal = false;
				DoOpenPiece(msgData);
			}
		}
	}

	public void OnCellLoadFinish(PuzzleInfo item)
	{
		m_PuzzleList.OnCellLoadFinish(item);
	}

	/// <summary>
	/// Takes object so it can serve as the confirmation box callback, with msgData as its argument.
	/// </summary>
	void DoOpenPiece(object ob)
	{
		OpenPieceData msgData = (OpenPieceData)ob;
		NetworkMgr.SendMsg(new GameMsg_C2S_FillPuzzle() { m_PuzzleID = msgData.m_Puzzle, m_PieceIndex = msgData.m_Piece, m_IsUniversal = msgData.m_IsUniversal });
	}

	private void Start()
	{
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FillPuzzleSuc, OnOpenPieceSuc);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FillPuzzleFail, OnOpenPieceFail);
	}

	private void SetPuzzleInfo()
	{
		m_HelpUI.gameObject.SetActive(false);

		// Stays at the first puzzle when none qualifies or there is no main player.
		int firstTex = 0;
		PlayerBase target = CommonLogicData.MainPlayer;
		if (target != null)
		{
			for (int i = 0; i < PuzzleData.m_PuzzleList.Count; ++i)
			{
				uint normal = target.RoleItem.GetAllItemTotalCount(PuzzleData.m_PuzzleList[i].m_NormalItem.m_nItemID);
				uint special = target.RoleItem.GetAllItemTotalCount(PuzzleData.m_PuzzleList[i].m_SpecialItem.m_nItemID);
				// Picks the first unfinished puzzle the player can fill now, either by the normal
				// item count or by a non-zero special cost.
				if (PuzzleData.m_PuzzleList[i].m_CompleteTime <= 0)
				{
					if (normal >= PuzzleData.m_PuzzleList[i].m_NormalItem.m_nCount
						|| (special >= PuzzleData.m_PuzzleList[i].m_SpecialItem.m_nCount && PuzzleData.m_PuzzleList[i].m_SpecialItem.m_nCount > 0))
					{
						firstTex = i;
						break;
					}
				}
			}
		}
		else
		{
			Debug.LogError("PuzzleUI_Control SetPuzzleInfo, NewPlayer can not be null.");
		}

		m_PuzzleList.InitPuzzleList(firstTex);
	}

	private void OnClickHelpBtn()
	{
		m_HelpUI.gameObject.SetActive(true);
		m_HelpUI.SetHelp(PuzzleData.m_HelpTitle,PuzzleData.m_HelpContent);
		m_HelpUI.Show();
	}

	private void OnClickCloseBtn()
	{
		UIMgr.CloseUI(this);
	}

	void OnOpenPieceSuc(GameMsgBase msg)
	{
		GameMsg_S2C_FillPuzzleSuc recvMsg = msg as GameMsg_S2C_FillPuzzleSuc;
		if (recvMsg != null)
		{
			m_PuzzleList.OpenPiece(recvMsg.m_PuzzleID, recvMsg.m_PieceIndex);

			// A completion time above zero marks the puzzle as finished by this piece.
			if (recvMsg.m_CompleteTime > 0)
			{
				OnFinishPuzzle(recvMsg.m_PuzzleID);
			}
		}
	}

	void OnOpenPieceFail(GameMsgBase msg)
	{
		GameMsg_S2C_FillPuzzleFail recvMsg = msg as GameMsg_S2C_FillPuzzleFail;
		if (recvMsg != null)
		{
			// The error type is appended to form the tips key.
			string tips = SystemTips.GetTipsContent("Puzzle_Error_" + recvMsg.m_ErrorType);
			TipsBoxMgr.ShowOKTipsBox(tips);
		}
	}

	private void OnFinishPuzzle(int puzzleId)
	{
		PuzzleInfo info = PuzzleData.GetPuzzleInfoByID(puzzleId);
		if (info != null)
		{
			RewardWndParam param = new RewardWndParam();
			param.m_type = RewardWndType.PuzzleReward;
			param.m_str = info.m_PuzzleName;
			param.SetReward<RewardItemElem>(info.m_Reward);
			param.AddMoney(Money_Type.GoldCoin, (uint)info.m_Money);

			// The list receives CompletePuzzle together with the parameters, and the reward window
			// opens when the list invokes that callback.
			m_PuzzleList.FinishPuzzle(puzzleId, CompletePuzzle, param);
		}
	}

	private void CompletePuzzle(RewardWndParam param)
	{
		UIMgr.ShowUISync(UIFlag.ui_reward, param);
	}
}

/// <summary>
/// Carries one piece request across the confirmation box until DoOpenPiece sends it.
/// </summary>
public class OpenPieceData
{
	public int m_Puzzle;
	public int m_Piece;
	public bool m_IsUniversal;
}
