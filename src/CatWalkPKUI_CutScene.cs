/*
 * Fills and animates the round-switch cut-scene. InitCutScene picks which round marker shows and
 * sets both players' head icons from CatWalkBattleData, and the controller then calls ResetAni,
 * SetCurRound and PlayAni at each round switch.
 */
using PrideLor.Client.Logic.CatWalk;
using CatWalkBattlePlayerInfo = PrideLor.Client.Logic.CatWalk.CatWalkBattlePlayerInfo;
using PrideLor.Client.Network.CatWalk;
using UnityEngine;

public class CatWalkPKUI_CutScene : MonoBehaviour
{
	[SerializeField]
	private UINumSprite m_picRoundCount;
	[SerializeField]
	private GameObject m_objMyRound;
	[SerializeField]
	private GameObject m_objAddRound;
	[SerializeField]
	private HeadIconTexture m_LeftIcon;
	[SerializeField]
	private HeadIconTexture m_RightIcon;
	[SerializeField]
	private UILabel m_txtMyTurn;
	[SerializeField]
	private GameObject m_objMyTurn;
	[SerializeField]
	private UIPanel m_vsPanel;
	[SerializeField]
	private TweenAlpha m_taVSobj;
	[SerializeField]
	private TweenScale m_tsVSobj;
	[SerializeField]
	private TweenPosition m_tpLeftGrid;
	[SerializeField]
	private TweenPosition m_tpRightGrid;

	/// <summary>
	/// All round markers are hidden first, then at most one of my-round and the round number is
	/// shown. For example, RoundCount 3 with MyRound 3 shows the my-round marker. RoundCount 1 with
	/// MyRound 3 and no added round shows the number sprite, and the my-turn label reads 3.
	/// </summary>
	public void InitCutScene()
	{
		m_picRoundCount.gameObject.SetActive(false);
		m_objMyRound.SetActive(false);
		m_objAddRound.SetActive(false);
		if (CatWalkBattleData.RoundCount == CatWalkBattleData.MyRound)
		{
			m_objMyRound.SetActive(true);
		}
		else if (!CatWalkBattleData.IsAddRound)
		{
			m_picRoundCount.gameObject.SetActive(true);
		}
		// The my-turn label appears only while the player's round is still ahead.
		bool flag = CatWalkBattleData.RoundCount < CatWalkBattleData.MyRound;
		m_objMyTurn.SetActive(flag);
		if (flag)
		{
			m_txtMyTurn.text = CatWalkBattleData.MyRound.ToString();
		}
		CatWalkBattlePlayerInfo leftPlayerInfo = CatWalkBattleData.LeftPlayerInfo;
		if (leftPlayerInfo != null)
		{
			m_LeftIcon.gameObject.SetActive(true);
			m_LeftIcon.InitHeadIcon(leftPlayerInfo.m_nRoleID, leftPlayerInfo.m_isBoy);
		}
		else
		{
			Debug.LogError("CatWalkPKUI_CutScene InitCutScene,Left CatWalkBattlePlayerInfo can not be null.");
		}
		// The same local is reused for the right player.
		leftPlayerInfo = CatWalkBattleData.RightPlayerInfo;
		if (leftPlayerInfo != null)
		{
			m_RightIcon.gameObject.SetActive(true);
			m_RightIcon.InitHeadIcon(leftPlayerInfo.m_nRoleID, leftPlayerInfo.m_isBoy);
		}
		else
		{
			Debug.LogError("CatWalkPKUI_CutScene InitCutScene,Right CatWalkBattlePlayerInfo can not be null.");
		}
	}

	public void SetCurRound(int nRound)
	{
		if (m_picRoundCount != null)
		{
			m_picRoundCount.SetNumValue(nRound);
		}
		else
		{
			Debug.LogError("CatWalkPKUI_CutScene SetCurRound, m_picRoundCount can not be null.");
		}
	}

	/// <summary>
	/// Resetting the tweens alone would leave the objects where the last play ended, so each object
	/// is also snapped to its tween's from value before PlayAni starts.
	/// </summary>
	public void ResetAni()
	{
		m_taVSobj.Reset();
		m_tsVSobj.Reset();
		m_tpLeftGrid.Reset();
		m_tpRightGrid.Reset();
		m_vsPanel.transform.localScale = m_tsVSobj.from;
		m_vsPanel.alpha = m_taVSobj.from;
		m_tpLeftGrid.transform.localPosition = m_tpLeftGrid.from;
		m_tpRightGrid.transform.localPosition = m_tpRightGrid.from;
	}

	public void PlayAni()
	{
		m_taVSobj.Play(true);
		m_tsVSobj.Play(true);
		m_tpLeftGrid.Play(true);
		m_tpRightGrid.Play(true);
		// The added-round marker, hidden by InitCutScene, is shown only once the animation starts.
		if (CatWalkBattleData.IsAddRound)
		{
			m_objAddRound.SetActive(true);
		}
	}
}
