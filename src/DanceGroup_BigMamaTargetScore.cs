/*
 * Drives the target-score bar shown in Big Mama rooms or in guide mode. InitBigMamaTarget or
 * SetGuide resets the bar and target, RefreshScore turns a score into a destination fill ratio,
 * and Update moves the current fill toward it every third frame. The bar sprite, the moving point
 * and the effect width all follow that one fraction. Reaching the target clamps the score, marks
 * the stage won in DanceGroupBigMamaData, and once the bar arrives plays the PlayMaker "Play"
 * event and hides the point.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Room;

public class DanceGroup_BigMamaTargetScore : MonoBehaviour 
{
	/// <summary>
	/// Local position of the point at zero fill; the bar length is added to its x.
	/// </summary>
	[SerializeField]
    private Vector3         m_VecStartPos		= Vector3.zero;

	/// <summary>
	/// Upper bound on the point's local x. With a zero start position the point stops at 210 once
	/// the fill passes 210/455, about 0.46.
	/// </summary>
	[SerializeField]
	private float			m_fMaxPosX			= 210;

	[SerializeField]
	private float			m_fMaxBarLength		= 455;

	/// <summary>
	/// Effect x scale at full fill; a half-full bar gives 22.75.
	/// </summary>
	[SerializeField]
	private float			m_fMaxEffectLength	= 45.5f;

    [SerializeField]
    private GameObject      m_GoTarget;

    [SerializeField]
    private GameObject      m_GoCurPoint;

	[SerializeField]
	private GameObject		m_GoCurPointNeedHide;

    [SerializeField]
    private CSpriteNumber   m_SpnTargetScore;

    [SerializeField]
    private CSpriteNumber   m_SpnPlayerScore;

    [SerializeField]
    private UISprite        m_SpriteScoreBar;

    [SerializeField]
    private GameObject      m_GoEffect;

    [SerializeField]
    private PlayMakerFSM    m_FsmTargetEffect;

	[SerializeField]
	private ParticleSystem[]	m_ParticleSys;

    private uint            m_nTargetScore      = 0;

    private uint            m_nPlayerScore      = 0;

    /// <summary>
    /// Fill currently shown and fill to reach. MoveBar only ever raises the current value toward
    /// the destination, so it never moves the bar back down.
    /// </summary>
    private float           m_fCurAmount        = 0;

    private float           m_fDesAmount        = 0;

    private bool            m_bGetTarget        = false;

	/// <summary>
	/// Lets RefreshScore and Update run outside Big Mama rooms once SetGuide has been called; only
	/// the non-Big-Mama branch of InitBigMamaTarget clears it.
	/// </summary>
	private bool			m_bGuide			= false;


	// 初始化大妈目标分
    public void InitBigMamaTarget()
    {
        // Outside Big Mama rooms the widget is hidden and guide mode is cleared, so RefreshScore
        // and Update return early.
        if (RoomData.RoomType != CreateRoomType.BigMama)
        {
            m_bGuide = false;
            m_GoTarget.SetActive(false);
            return;
        }

        m_bGetTarget = false;
        m_nPlayerScore = 0;
        m_nTargetScore = DanceGroupBigMamaData.m_nTargetScore;

        m_SpnTargetScore.SetScore((int)m_nTargetScore);

        m_GoTarget.SetActive(true);
		m_GoCurPointNeedHide.SetActive(true);
        m_GoCurPoint.transform.localPosition = m_VecStartPos;

        // Resets the effect to a narrow starting width; MoveBar afterwards overwrites only its x
        // scale.
        m_GoEffect.transform.localScale = new Vector3(0.1f, 0.4f, 1);
        m_SpriteScoreBar.fillAmount = 0;

        // With a score of 0 against a nonzero target the destination fill becomes 0.
        RefreshScore(m_nPlayerScore);
    }

	
	// 刷新自己分数
    public void RefreshScore(uint playerScore)
    {
        // 是舞蹈组大妈模式
        if (RoomData.RoomType != CreateRoomType.BigMama && !m_bGuide)
        {
            return;
        }

        m_nPlayerScore = playerScore;

        m_SpnPlayerScore.SetScore((int)playerScore);

        // Scores above the target are clamped so the fill ratio stays at most 1, while the label
        // keeps the raw score; 1200 against 1000 shows 1200 but fills to 1.0.
        if (m_nPlayerScore >= m_nTargetScore)
        {
            m_bGetTarget = true;
            m_nPlayerScore = m_nTargetScore;

			DanceGroupBigMamaData.m_bCurStageWin = true;
        }

        // The animation starts from what the bar currently shows, so a new score arriving
        // mid-animation continues from there instead of jumping.
        m_fCurAmount = m_SpriteScoreBar.fillAmount;
        m_fDesAmount = (float)m_nPlayerScore / m_nTargetScore;
    }


	// 是否需要新手引导
	public void SetGuide(uint targetScore)
	{
		m_bGuide		= true;
		m_bGetTarget	= false;
		m_nPlayerScore	= 0;

		m_nTargetScore = targetScore;
		m_SpnTargetScore.SetScore((int)m_nTargetScore);

		m_GoTarget.SetActive(true);
		m_GoCurPointNeedHide.SetActive(true);
		m_GoCurPoint.transform.localPosition = m_VecStartPos;

		m_GoEffect.transform.localScale = new Vector3(0.1f, 0.4f, 1);
		m_SpriteScoreBar.fillAmount = 0;
		
		RefreshScore(m_nPlayerScore);
	}

	void Start()
	{
		// Multiplies each particle system's local scale once at startup by the value
		// CommonFunc.GetRootScale returns for it.
		for (int i = 0; i < m_ParticleSys.Length; i++)
		{
			ParticleSystem objParSys = m_ParticleSys[i];
			
			Vector3 vecOldScale		= objParSys.transform.localScale;
			Vector3 vecRootScale	= CommonFunc.GetRootScale(objParSys.gameObject);
			Vector3 vecCurrentScale	= Vector3.Scale(vecOldScale, vecRootScale);
			
			objParSys.transform.localScale = vecCurrentScale;
		}
	}
	

    void Update()
    {
		if (RoomData.RoomType != CreateRoomType.BigMama && !m_bGuide)
		{
			return;
		}

		// Moves only every third frame, yet by a single frame's deltaTime, so the fill rises about
		// a third per second; at 60 fps an empty-to-full bar takes about 3 seconds.
		if (Time.frameCount % 3 == 0)
		{
			MoveBar(Time.deltaTime);
		}
    }

    private void MoveBar(float time)
    {
        // 移动分数条
        if (m_fCurAmount < m_fDesAmount)
        {
            bool bMoveEnd = false;

            // The fill rises linearly by the elapsed time and is clamped at the destination.
            m_fCurAmount += time;
            if (m_fCurAmount >= m_fDesAmount)
            {
                bMoveEnd = true;
                m_fCurAmount = m_fDesAmount;
            }

            m_SpriteScoreBar.fillAmount = m_fCurAmount;

            // 刷新柱长
            float fBarLength = m_fCurAmount * m_fMaxBarLength;
            Vector3 vecPlayerPointPos = m_VecStartPos;
            vecPlayerPointPos.x += fBarLength;

            // 超过最大位置, 设置为最大位置
            if (vecPlayerPointPos.x >= m_fMaxPosX)
            {
                vecPlayerPointPos.x = m_fMaxPosX;
            }

            // 更新点的位置
            m_GoCurPoint.transform.localPosition = vecPlayerPointPos;

            float fEffectLength = m_fCurAmount * m_fMaxEffectLength;
            Vector3 vecEffectScale = m_GoEffect.transform.localScale;
            vecEffectScale.x = fEffectLength;
            m_GoEffect.transform.localScale = vecEffectScale;

            // 是否是结束播放达成目标特效
            if (bMoveEnd && m_bGetTarget)
            {
                PlayerGetTargetEffect();

				m_GoCurPointNeedHide.SetActive(false);
            }

			else
			{
				m_GoCurPointNeedHide.SetActive(true);
			}
        }
    }

    private void PlayerGetTargetEffect()
    {
        m_FsmTargetEffect.SendEvent("Play");
    }
}
