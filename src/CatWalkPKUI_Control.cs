/*
 * Drives the catwalk PK battle window. It reacts to server messages about scores, fight data,
 * likes and the end of fighting, and to in-client Messenger events for camera fades, round
 * cut-scenes, round results and the final result. Network handlers are registered in Start, while
 * Messenger listeners are added in OnShowWnd and removed in OnHideWnd. Most handlers read the
 * static CatWalkBattleData rather than the message, so they only tell the score nodes and panels
 * when to refresh. A round result is shown only after both the server's round score and the local
 * show event have arrived, in either order.
 */
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.CatWalk;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Network;
using PrideLor.Client.Network.CatWalk;
using UnityEngine;

public class CatWalkPKUI_Control : UIWnd
{
	[SerializeField]
	private CatWalkPKUI_CutScene m_CatWalkPKUI_CutScene;
	[SerializeField]
	private Transform[] m_CutSceneNode;
	[SerializeField]
	private CatWalkPKUI_RoundResult m_curRoundResult;
	[SerializeField]
	private UIPanel m_panelScoreNode;
	[SerializeField]
	private GameObject m_ObjFacialBtn;
	[SerializeField]
	private GameObject m_ObjFacialExpressions;
	[SerializeField]
	private TweenAlpha m_TweenCameraBlack;
	[SerializeField]
	private CatWalkPKUI_EndResult m_endResult;
	[SerializeField]
	private CatWalkPKUIScoreNode m_leftScoreNode;
	[SerializeField]
	private CatWalkPKUIScoreNode m_rightScoreNode;
	[SerializeField]
	private CatWalkPKUI_Liked m_NodeLiked;
	/// <summary>
	/// Parking position for the cut-scene nodes; ShowCutSceneSwitching moves them to the origin for
	/// 5 seconds and then back here.
	/// </summary>
	private Vector3 m_OriPKObjPos = new Vector3(3600f, 0f, -20f);

	/// <summary>
	/// Last round score from the server, kept until ShowRoundResult hands it to the round result
	/// panel.
	/// </summary>
	private GameMsg_S2C_TShow_NotifyRoundScore m_tempRoundScore;

	/// <summary>
	/// Set when the local show event arrives before the server's round score; together with
	/// m_hasRoundScore, whichever arrives second starts StartShowRoundResult.
	/// </summary>
	private bool m_isWaittingRoundResult;

	private bool m_hasRoundScore;

	public override UIFlag UIID
	{
		get
		{
			return UIFlag.ui_catwalkpk;
		}
	}

	private void Start()
	{
		// Apart from the round score, which is stored, these handlers read shared
		// CatWalkBattleData instead of the message fields.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_NotifyRoleScore, OnCatWalkNotifyFightScore);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_RequestFightDataRes, OnCatWalkRequestFightDataRes);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_NotifyRoundScore, OnCatWalkNotifyRoundScore);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_EndFighting, OnCatWalkEndFighting);
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_TShow_NotifyLike, OnCatWalkLikedResult);
	}

	public override void OnShowWnd(WndData wndData)
	{
		if (m_ObjFacialExpressions != null)
		{
			m_ObjFacialExpressions.SetActive(false);
		}
		if (m_ObjFacialBtn != null)
		{
			m_ObjFacialBtn.SetActive(false);
		}
		if (m_endResult != null)
		{
			m_endResult.gameObject.SetActive(false);
		}
		if (m_curRoundResult != null)
		{
			m_curRoundResult.gameObject.SetActive(false);
		}
		// Each listener added here has a matching RemoveListener in OnHideWnd, so a new event must
		// be added in both places.
		Messenger.AddListener("CATWALK_TURN_CAMERA_BLACK", OnMessangerTurnCameraToBlack);
		Messenger.AddListener("CATWALK_TURN_CAMERA_LIGHT", OnMessangerTurnCameraToLight);
		Messenger.AddListener("CATWALK_ROUNDSWITCH_BEGIN", OnMessangerShowCutSceneSwitching);
		Messenger.AddListener("CATWALK_PK_RESULT", OnMessangerShowFacialBtn);
		Messenger.AddListener("CATWALK_PK_REFRESH_SCORE", OnMessengerRefreshScore);
		Messenger.AddListener("CATWALK_PK_ROUND_RESULT_SHOW", OnMessengerShowRoundResult);
		Messenger.AddListener("CATWALK_PK_ALL_END", OnMessangerAllEnd);
		base.OnShowWnd(wndData);
	}

	public override void OnHideWnd()
	{
		Messenger.RemoveListener("CATWALK_TURN_CAMERA_BLACK", OnMessangerTurnCameraToBlack);
		Messenger.RemoveListener("CATWALK_TURN_CAMERA_LIGHT", OnMessangerTurnCameraToLight);
		Messenger.RemoveListener("CATWALK_ROUNDSWITCH_BEGIN", OnMessangerShowCutSceneSwitching);
		Messenger.RemoveListener("CATWALK_PK_RESULT", OnMessangerShowFacialBtn);
		Messenger.RemoveListener("CATWALK_PK_REFRESH_SCORE", OnMessengerRefreshScore);
		Messenger.RemoveListener("CATWALK_PK_ROUND_RESULT_SHOW", OnMessengerShowRoundResult);
		Messenger.RemoveListener("CATWALK_PK_ALL_END", OnMessangerAllEnd);
		base.OnHideWnd();
	}

	private void OnCatWalkNotifyFightScore(GameMsgBase msg)
	{
		// A role ID that matches neither player refreshes nothing.
		GameMsg_S2C_TShow_NotifyRoleScore gameMsg_S2C_TShow_NotifyRoleScore = (GameMsg_S2C_TShow_NotifyRoleScore)msg;
		if (gameMsg_S2C_TShow_NotifyRoleScore.m_nRoleID == CatWalkBattleData.LeftPlayerID)
		{
			m_leftScoreNode.RefreshMemberScore();
		}
		else if (gameMsg_S2C_TShow_NotifyRoleScore.m_nRoleID == CatWalkBattleData.RightPlayerID)
		{
			m_rightScoreNode.RefreshMemberScore();
		}
	}

	private void OnCatWalkRequestFightDataRes(GameMsgBase msg)
	{
		m_CatWalkPKUI_CutScene.InitCutScene();
		m_leftScoreNode.InitDanceGroupInfo(CatWalkBattleData.LeftDanceGroupInfo);
		m_rightScoreNode.InitDanceGroupInfo(CatWalkBattleData.RightDanceGroupInfo);
		m_leftScoreNode.InitMemberInfo(CatWalkBattleData.LeftPlayerInfo);
		m_rightScoreNode.InitMemberInfo(CatWalkBattleData.RightPlayerInfo);
		// Liking is turned off when the main player is the left performer and on otherwise.
		if (CatWalkBattleData.LeftPlayerInfo.m_nRoleID == CommonLogicData.MainPlayerID)
		{
			m_NodeLiked.EnableLiked(false);
		}
		else
		{
			m_NodeLiked.EnableLiked(true);
		}
	}

	private void OnMessangerAllEnd()
	{
		if (m_endResult != null)
		{
			if (m_NodeLiked != null)
			{
				m_NodeLiked.EnableLiked(false);
			}
			m_endResult.gameObject.SetActive(true);
			m_endResult.InitCurRoundResult();
		}
	}

	private void OnMessangerShowCutSceneSwitching()
	{
		StartCoroutine(ShowCutSceneSwitching());
	}

	/// <summary>
	/// Nodes are moved to the origin and the score panel disabled while the VS animation for the
	/// current RoundCount plays; after 5 seconds the nodes return to m_OriPKObjPos and the panel is
	/// enabled again. A null entry in m_CutSceneNode is logged and skipped rather than ending the
	/// loop.
	/// </summary>
	private IEnumerator ShowCutSceneSwitching()
	{
		for (int i = 0; i < m_CutSceneNode.Length; i++)
		{
			if (m_CutSceneNode[i] != null)
			{
				m_CutSceneNode[i].localPosition = Vector3.zero;
			}
			else
			{
				Debug.LogError("CatWalkPKUI_Control ShowCutSceneSwitching, m_CutSceneNode[i] == null, i = " + i);
			}
		}
		if (m_CatWalkPKUI_CutScene != null)
		{
			// ResetAni runs before PlayAni so the tweens start from their from values.
			m_CatWalkPKUI_CutScene.ResetAni();
			m_CatWalkPKUI_CutScene.SetCurRound(CatWalkBattleData.RoundCount);
			m_CatWalkPKUI_CutScene.PlayAni();
		}
		if (m_panelScoreNode != null)
		{
			m_panelScoreNode.enabled = false;
		}
		else
		{
			Debug.LogError("CatWalkPKUI_Control ShowCutSceneSwitching, m_ObjScoreNode == null 1");
		}
		yield return new WaitForSeconds(5f);
		for (int j = 0; j < m_CutSceneNode.Length; j++)
		{
			if (m_CutSceneNode[j] != null)
			{
				m_CutSceneNode[j].localPosition = m_OriPKObjPos;
			}
			else
			{
				Debug.LogError("CatWalkPKUI_Control ShowCutSceneSwitching, m_CutSceneNode[i] == null, i = " + j);
			}
		}
		if (m_panelScoreNode != null)
		{
			m_panelScoreNode.enabled = true;
		}
		else
		{
			Debug.LogError("CatWalkPKUI_Control ShowCutSceneSwitching, m_ObjScoreNode == null 2");
		}
		Messenger.Broadcast("CATWALK_ROUNDSWITCH_END", MessengerMode.DONT_REQUIRE_LISTENER);
	}

	private void OnMessangerShowFacialBtn()
	{
		if (m_ObjFacialBtn != null)
		{
			m_ObjFacialBtn.SetActive(true);
		}
	}

	private void OnClickOpenFacialList()
	{
		m_ObjFacialExpressions.SetActive(!m_ObjFacialExpressions.activeSelf);
	}

	private void OnMessangerTurnCameraToBlack()
	{
		m_TweenCameraBlack.Play(true);
	}

	private void OnMessangerTurnCameraToLight()
	{
		m_TweenCameraBlack.Play(false);
	}

	/// <summary>
	/// Only the left score node is refreshed by this event.
	/// </summary>
	private void OnMessengerRefreshScore()
	{
		if (m_leftScoreNode != null)
		{
			m_leftScoreNode.RefreshMemberScore();
		}
		else
		{
			Debug.LogError("CatWalkPKUI_Control OnMessengerRefreshScore, m_leftScoreNode can not be null.");
		}
	}

	private void OnCatWalkNotifyRoundScore(GameMsgBase msg)
	{
		// Handshake with OnMessengerShowRoundResult. If the show event came first,
		// m_isWaittingRoundResult is true, so this arrival clears both flags and starts the
		// display. If this message comes first, m_hasRoundScore stays true until the show event.
		// While IsInJoinWaitting is set, the display starts at once.
		m_tempRoundScore = msg as GameMsg_S2C_TShow_NotifyRoundScore;
		m_hasRoundScore = true;
		if (m_isWaittingRoundResult || CatWalkBattleData.IsInJoinWaitting)
		{
			m_hasRoundScore = false;
			m_isWaittingRoundResult = false;
			// StartCoroutine with a string looks the method up by name, so renaming
			// StartShowRoundResult breaks this call.
			StartCoroutine("StartShowRoundResult");
		}
	}

	private void OnCatWalkEndFighting(GameMsgBase msg)
	{
		m_leftScoreNode.RefreshTeamScore();
		m_rightScoreNode.RefreshTeamScore();
	}

	private void OnCatWalkLikedResult(GameMsgBase msg)
	{
		m_leftScoreNode.RefreshMemberScore();
		m_rightScoreNode.RefreshMemberScore();
	}

	private void OnMessengerShowRoundResult()
	{
		// Both flags are cleared before starting, so one score starts the display only once.
		m_isWaittingRoundResult = true;
		if (m_hasRoundScore)
		{
			m_hasRoundScore = false;
			m_isWaittingRoundResult = false;
			StartCoroutine("StartShowRoundResult");
		}
	}

	/// <summary>
	/// Outside join waiting, the stored score is shown for 10 seconds and then hidden; in join
	/// waiting nothing is shown. IsInJoinWaitting is read again after the wait, so the hide
	/// broadcast matches the state at that moment.
	/// </summary>
	private IEnumerator StartShowRoundResult()
	{
		if (!CatWalkBattleData.IsInJoinWaitting)
		{
			ShowRoundResult();
			yield return new WaitForSeconds(10f);
			HideRoundResult();
		}
		if (CatWalkBattleData.IsInJoinWaitting)
		{
			Messenger.Broadcast("CATWALK_PK_JOIN_RESULT_HIDE");
		}
		else
		{
			Messenger.Broadcast("CATWALK_PK_ROUND_RESULT_HIDE");
		}
	}

	private void ShowRoundResult()
	{
		if (m_curRoundResult != null)
		{
			m_curRoundResult.gameObject.SetActive(true);
			m_curRoundResult.ShowPKResult(m_tempRoundScore);
			// The stored message is dropped once the panel has it.
			m_tempRoundScore = null;
		}
		else
		{
			Debug.LogError("CatWalkPKUI_Control OnMessengerShowRoundResult, m_curRoundResult can not be null");
		}
		if (m_panelScoreNode != null)
		{
			m_panelScoreNode.enabled = false;
		}
	}

	private void HideRoundResult()
	{
		if (m_curRoundResult != null)
		{
			// Releases what ShowPKResult set up before the panel is hidden.
			m_curRoundResult.ReleasePKResult();
			m_curRoundResult.gameObject.SetActive(false);
		}
		else
		{
			Debug.LogError("CatWalkPKUI_Control OnMessengerShowRoundResult, m_curRoundResult can not be null");
		}
		// The score panel is enabled again once the result is hidden.
		if (m_panelScoreNode != null)
		{
			m_panelScoreNode.enabled = true;
		}
	}

	/// <summary>
	/// Without a result, the client sends the exit message and switches back to the catwalk main
	/// scene. With a result, it asks to enter the backroom instead.
	/// </summary>
	private void OnClickLeave()
	{
		if (m_endResult != null)
		{
			m_endResult.ReleaseCurRoundResult();
		}
		PlayerBase mainPlayer = CommonLogicData.MainPlayer;
		if (mainPlayer != null)
		{
			mainPlayer.IsToShow = true;
		}
		if (CSceneBehaviour.Current != null)
		{
			CatWalkScene component = CSceneBehaviour.Current.gameObject.GetComponent<CatWalkScene>();
			if (component != null)
			{
				component.OnReleaseScene();
			}
			else
			{
				Debug.LogError("CatWalkPKUI_Result OnClickLeave,gtCatWalkScene can not be null.");
			}
		}
		else
		{
			Debug.LogError("CatWalkPKUI_Result OnClickLeave,CSceneBehaviour.Current can not be null.");
		}
		if (!CatWalkBattleData.HasResult)
		{
			GameMsg_S2C_TShow_ExitFighting msg = new GameMsg_S2C_TShow_ExitFighting();
			NetworkMgr.SendMsg(msg);
		}
		if (CatWalkBattleData.HasResult)
		{
			GameMsg_C2S_TShow_EnterBackroom msg2 = new GameMsg_C2S_TShow_EnterBackroom();
			NetworkMgr.SendMsg(msg2);
		}
		else
		{
			SceneSwitchMgr.TrySwitch(new CatWalkMainSceneSwitch());
		}
		// Shared stage and battle data are cleared only after HasResult has been read above.
		InstanceBase<CatWalkStageTempoModeManage>.Instance.ReleaseCatWalkStageInfo();
		CatWalkBattleData.ReleaseCatWalkBattleData();
		UIMgr.HideUI(UIFlag.ui_catwalkpk);
	}
}
