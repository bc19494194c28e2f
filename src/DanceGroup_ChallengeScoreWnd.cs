/*
 * Shows the result screen after a dance group challenge stage and then returns the player to the
 * world. OnShowWnd copies the stored score info into fields, fills the labels, and starts the
 * grade FSM. Once m_bStartCount is set, Update moves the player's points into the group total in
 * growing steps, and a click jumps straight to the final values. Closing sends an enter-challenge
 * request. The reply clears the room and score data, then goes back to the world with a follow-up
 * window chosen by the result.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;

public class DanceGroup_ChallengeScoreWnd : UIWnd
{
	[SerializeField]
	private UILabel m_LabelTarget;

	[SerializeField]
	private UILabel m_LabelTargetScore;

	[SerializeField]
	private UILabel m_LabelPlayerScore;

	[SerializeField]
	private UILabel m_LabelAdditional;

	[SerializeField]
	private UILabel m_LabelPerfectCount;

	[SerializeField]
	private UILabel m_LabelCoolCount;

	[SerializeField]
	private UILabel m_LabelGoodCount;

	[SerializeField]
	private UILabel m_LabelBadCount;

	[SerializeField]
	private UILabel m_LabelMissCount;

	[SerializeField]
	private UILabel m_LabelSpecialCount;

	[SerializeField]
	private UILabel m_LabelScore;

	[SerializeField]
	private UILabel m_LabelSpecialName;

	[SerializeField]
	private UISprite m_SpriteTargetBar;

	[SerializeField]
	private float m_nTargetBarLength;

	[SerializeField]
	private UISprite m_SpriteGrade;

	[SerializeField]
	private PlayMakerFSM m_Fsm;

	/// <summary>
	/// Group total after the stage, and the value the animated total settles on.
	/// </summary>
	private uint m_nCurScore;

	private uint m_nTargetScore;

	/// <summary>
	/// Points still waiting to be added to the total. The animation counts this down to 0.
	/// </summary>
	private int m_nPlayerScore;

	/// <summary>
	/// Group total as shown during the count: it starts as m_nCurScore minus this player's points
	/// and rises to m_nCurScore.
	/// </summary>
	private int m_nOrgScore;

	private bool m_bStartCount;

	/// <summary>
	/// Time built up since the last count step, in seconds.
	/// </summary>
	private float m_nCountTime;

	/// <summary>
	/// Points moved on the next step. It grows by 1 after each step, so the count speeds up.
	/// </summary>
	private int m_nTempValue = 1;

	/// <summary>
	/// Seconds between count steps. It starts at 0.2 and shrinks by 0.01 each step, to no less than
	/// 0.01.
	/// </summary>
	private float m_nIntervalTime = 0.2f;

	public override UIFlag UIID
	{
		get
		{
			return UIFlag.ui_dancegroupchallengescore;
		}
	}

	public override void OnShowWnd(WndData wndData)
	{
		if (DanceGroupChallengeData.m_ScoreInfo != null)
		{
			m_nCurScore = DanceGroupChallengeData.m_ScoreInfo.m_nCurScore;
			m_nTargetScore = DanceGroupChallengeData.m_ScoreInfo.m_nTargetScore;
			m_nPlayerScore = (int)DanceGroupChallengeData.m_ScoreInfo.m_nMyTargetScore;
			// Example: current 500 and player 120 give a start total of 380. The clamp keeps a
			// player share larger than the total from showing a negative start.
			m_nOrgScore = (int)m_nCurScore - m_nPlayerScore;
			if (m_nOrgScore < 0)
			{
				m_nOrgScore = 0;
			}
			ShowTarget();
			ShowScore();
			ShowDetial();
			ShowGrade();
		}
		else
		{
			Debug.LogError("Challenge Stage End Info not Exist !");
		}
		// The base call runs after the labels are filled, whether or not the score info exists.
		base.OnShowWnd(wndData);
	}

	public override void OnHideWnd()
	{
		base.OnHideWnd();
	}

	private void Start()
	{
		// Registers the handler for the enter-challenge reply that OnClickCloseBtn leads to.
		NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestEnterChallengeRes, OnGetEnterChallengeRes);
	}

	private void Update()
	{
		if (!m_bStartCount)
		{
			return;
		}
		m_nCountTime += Time.deltaTime;
		if (m_nCountTime > m_nIntervalTime)
		{
			// Subtracting the interval, rather than resetting to 0, keeps any extra time for the
			// next step.
			m_nCountTime = m_nCountTime - m_nIntervalTime;
			m_nIntervalTime -= 0.01f;
			if (m_nIntervalTime < 0.01f)
			{
				m_nIntervalTime = 0.01f;
			}
			// Example: with 120 points the steps are 1, 2, 3 and so on. After 15 steps they add up
			// to exactly 120. Any overshoot is caught by the check below.
			m_nPlayerScore -= m_nTempValue;
			m_nOrgScore += m_nTempValue;
			m_nTempValue++;
			if (m_nPlayerScore <= 0)
			{
				m_bStartCount = false;
				m_nPlayerScore = 0;
				// Snaps to the exact final total, so an overshoot on the last step never shows a
				// wrong sum.
				m_nOrgScore = (int)m_nCurScore;
			}
			ShowScore();
		}
	}

	private void ShowTarget()
	{
		if (DanceGroupChallengeData.m_ScoreInfo != null)
		{
			string text = string.Empty;
			// Target type TOTAL_SCORE is a total score and PERFECT_COUNT a Perfect count. Any other
			// type leaves the label empty.
			if (DanceGroupChallengeData.m_ScoreInfo.m_nTargetType == (byte)DanceGroupChallengeTargetType.TOTAL_SCORE)
			{
				text = SystemTips.GetTipsContent("Challenge_TotalScore", new string[2]
				{
					string.Empty,
					DanceGroupChallengeData.m_ScoreInfo.m_nTargetScore.ToString()
				});
			}
			else if (DanceGroupChallengeData.m_ScoreInfo.m_nTargetType == (byte)DanceGroupChallengeTargetType.PERFECT_COUNT)
			{
				text = SystemTips.GetTipsContent("Challenge_PerfectCount", new string[2]
				{
					string.Empty,
					DanceGroupChallengeData.m_ScoreInfo.m_nTargetScore.ToString()
				});
			}
			m_LabelTarget.text = text;
			// The bonus percentage is shown whatever the target type.
			m_LabelAdditional.text = "+" + DanceGroupChallengeData.m_ScoreInfo.m_nAdditional.ToString() + "%";
		}
	}

	private void ShowTargetBar(float curScore, float targetScore)
	{
		if (targetScore > 0f)
		{
			if (curScore >= targetScore)
			{
				// Clamps so the bar never grows longer than full length once the target is passed.
				curScore = targetScore;
			}
			// Example: total 380, target 1000 and length 200 give a width of 76. Only x is scaled,
			// and the height stays fixed at 16.
			float nX = curScore / targetScore * m_nTargetBarLength;
			if (nX > 0f)
			{
				m_SpriteTargetBar.gameObject.SetActive(true);
				m_SpriteTargetBar.cachedTransform.localScale = new Vector3(nX, 16f, 1f);
			}
			else
			{
				m_SpriteTargetBar.gameObject.SetActive(false);
			}
		}
		else
		{
			m_SpriteTargetBar.gameObject.SetActive(false);
			Debug.LogError("Target Score can not be 0 !");
		}
	}

	private void ShowScore()
	{
		// Uses the animated total, so this label and the bar update on every count step.
		m_LabelTargetScore.text = m_nOrgScore.ToString() + "/" + m_nTargetScore.ToString();
		if (DanceGroupChallengeData.m_ScoreInfo != null)
		{
			if (DanceGroupChallengeData.m_ScoreInfo.m_nTargetType == (byte)DanceGroupChallengeTargetType.TOTAL_SCORE)
			{
				m_LabelPlayerScore.text = m_nPlayerScore.ToString();
			}
			else if (DanceGroupChallengeData.m_ScoreInfo.m_nTargetType == (byte)DanceGroupChallengeTargetType.PERFECT_COUNT)
			{
				m_LabelPlayerScore.text = m_nPlayerScore.ToString() + " x Perfect";
			}
		}
		else
		{
			Debug.Log("Show Challenge Score Error: info is null");
		}
		// Integer totals are widened to float here. A target of 0 hides the bar and logs an error
		// instead of dividing.
		ShowTargetBar(m_nOrgScore, m_nTargetScore);
	}

	private void ShowDetial()
	{
		string text = string.Empty;
		// These modes label the special count "Combo". The two modes below use a tips string. Any
		// other mode leaves it empty.
		if (RoomData.PlaySongMode == SongMode.Taiko || RoomData.PlaySongMode == SongMode.Osu || RoomData.PlaySongMode == SongMode.Rhythm || RoomData.PlaySongMode == SongMode.Rainbow || RoomData.PlaySongMode == SongMode.SuperOsu)
		{
			text = "Combo";
		}
		else if (RoomData.PlaySongMode == SongMode.Tradition || RoomData.PlaySongMode == SongMode.Audition)
		{
			text = SystemTips.GetTipsContent("Score_SeriesPerfect");
		}
		m_LabelSpecialName.text = text;
		if (DanceGroupChallengeData.m_ScoreInfo != null)
		{
			m_LabelPerfectCount.text = DanceGroupChallengeData.m_ScoreInfo.m_nPerfect.ToString();
			m_LabelCoolCount.text = DanceGroupChallengeData.m_ScoreInfo.m_nCool.ToString();
			m_LabelGoodCount.text = DanceGroupChallengeData.m_ScoreInfo.m_nGood.ToString();
			m_LabelBadCount.text = DanceGroupChallengeData.m_ScoreInfo.m_nBad.ToString();
			m_LabelMissCount.text = DanceGroupChallengeData.m_ScoreInfo.m_nMiss.ToString();
			m_LabelSpecialCount.text = DanceGroupChallengeData.m_ScoreInfo.m_nSpecial.ToString();
			m_LabelScore.text = DanceGroupChallengeData.m_ScoreInfo.m_nMyScore.ToString();
		}
		else
		{
			Debug.Log("Show Challenge Score Detial Error: info is null");
		}
	}

	private void ShowGrade()
	{
		if (DanceGroupChallengeData.m_ScoreInfo == null)
		{
			Debug.Log("Show Challenge Grade Error: info is null");
			return;
		}
		// A grade outside 1 to 6 keeps whatever sprite name was set before, but the sprite is
		// still shown.
		m_SpriteGrade.gameObject.SetActive(true);
		if (DanceGroupChallengeData.m_ScoreInfo.m_nGrade == 1)
		{
			m_SpriteGrade.spriteName = "pingfen_d";
		}
		else if (DanceGroupChallengeData.m_ScoreInfo.m_nGrade == 2)
		{
			m_SpriteGrade.spriteName = "panding_c";
		}
		else if (DanceGroupChallengeData.m_ScoreInfo.m_nGrade == 3)
		{
			m_SpriteGrade.spriteName = "pingfen_b";
		}
		else if (DanceGroupChallengeData.m_ScoreInfo.m_nGrade == 4)
		{
			m_SpriteGrade.spriteName = "pingfen_a";
		}
		else if (DanceGroupChallengeData.m_ScoreInfo.m_nGrade == 5)
		{
			m_SpriteGrade.spriteName = "pingfen_s";
		}
		else if (DanceGroupChallengeData.m_ScoreInfo.m_nGrade == 6)
		{
			m_SpriteGrade.spriteName = "pingfen_ss";
		}
		// Fired at the end of the setup path. CountScore is the only code here that sets
		// m_bStartCount to true.
		m_Fsm.SendEvent("StartCount");
	}

	private void CountScore()
	{
		m_bStartCount = true;
	}

	/// <summary>
	/// Skips the count animation: it sets the final values at once, and does nothing if no count is
	/// running.
	/// </summary>
	private void OnClickBlock()
	{
		if (m_bStartCount)
		{
			m_bStartCount = false;
			m_nPlayerScore = 0;
			m_nOrgScore = (int)m_nCurScore;
			ShowScore();
		}
	}

	private void OnClickCloseBtn()
	{
		// Finishes the count first, so the final total is on screen while the request is pending.
		OnClickBlock();
		GameMsg_C2S_RequestEnterChallenge gameMsg_C2S_RequestEnterChallenge = new GameMsg_C2S_RequestEnterChallenge();
		NetworkMgr.SendMsg(gameMsg_C2S_RequestEnterChallenge);
	}

	private void OnGetEnterChallengeRes(GameMsgBase msg)
	{
		GameMsg_S2C_RequestEnterChallengeRes gameMsg_S2C_RequestEnterChallengeRes = msg as GameMsg_S2C_RequestEnterChallengeRes;
		if (gameMsg_S2C_RequestEnterChallengeRes != null)
		{
			BackToWorldData backToWorldData = new BackToWorldData();
			// Error 0 leads to the challenge window after the world loads. Otherwise the player
			// goes to their own group window if they have a group, or to no follow-up window.
			if (gameMsg_S2C_RequestEnterChallengeRes.m_nError == 0)
			{
				ChallengeSwitchInfo secondFlagToWorld = new ChallengeSwitchInfo(UIFlag.ui_dancegroupchallenge, null);
				backToWorldData.m_SecondFlagToWorld = secondFlagToWorld;
			}
			else if (MyDanceGroupData.HasDanceGroup)
			{
				ChallengeSwitchInfo secondFlagToWorld2 = new ChallengeSwitchInfo(UIFlag.ui_mydancegroup, null);
				backToWorldData.m_SecondFlagToWorld = secondFlagToWorld2;
			}
			// Runs on the shared MainCoroutine object rather than on this window.
			MainCoroutine.mainCoroutine.StartCoroutine(ReturnToWorld(backToWorldData));
		}
	}

	private IEnumerator ReturnToWorld(BackToWorldData data)
	{
		RoomData.DestroyRoom();
		// Clears the score info before leaving. After this, the Show methods here would only log
		// that the info is null.
		DanceGroupChallengeData.ClearChallengeScoreInfo();
		IEnumerator enumerator = PrideLor.Client.Logic.CommonLogicData.UnityLogic.BackToWorld(UIFlag.ui_world, data);
		// Drives the inner routine by hand, one frame per step. Values it yields are not passed on
		// to Unity.
		while (enumerator.MoveNext())
		{
			yield return null;
		}
	}
}
