/*
 * Drives the fairy-contest score panel through three messenger events that it handles only while
 * enabled. FAIRYSCORE_SHOW attaches the panel under a given parent. FAIRYSCORE_SETALLCOMBOMARK
 * resets the round count, loads the level score and maximum from DanceGroupFairyData, and splits
 * the reachable total into per-round targets, so it must come before score refreshes. Each
 * FAIRYSCORE_REFRESHSCORE fills the personal bar within the current round. When a round target is
 * reached, it moves the guild-level bar, shows the effects and starts a fill tween, and incoming
 * scores are ignored until OnFinishTween ends it.
 */
using UnityEngine;

using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Data.Tips;

/// <summary>
/// 公会仙女大赛  积分
/// </summary>
public class DanceGroupFairyTeamScore : MonoBehaviour
{
    /// <summary>
    /// Number of rounds the reachable total is split into; 0 makes a single round worth the whole
    /// total.
    /// </summary>
    [SerializeField]
    byte m_AllRound = 5;
    [SerializeField]
    byte m_PresentDecimals = 2;
    [SerializeField]
    float m_LevelTweenTime = 2;
    /// <summary>
    /// Progress at or below this value hides a bar's thumb, so no thumb shows on a nearly empty
    /// bar.
    /// </summary>
    [SerializeField]
    float m_EffectMinValue = 0.1f;

    //公会等级进度条 子节点是公会等级的进度    
    [SerializeField]
    UILabel m_LblLevelScore = null;
    [SerializeField]
    UISprite m_SprLevelFore = null;
    [SerializeField]
    UISprite m_SprLevelBack = null;
    [SerializeField]
    UISprite m_SprMyFore = null;
    //Thumb用于添加动画效果 （目前的做法是Thumb的鼠标移动到最右端）
    [SerializeField]
    GameObject m_GoLevelThumb = null;
    [SerializeField]
    GameObject m_GoMyThumb = null;

    /// <summary>
    /// Foreground scale captured in Awake; it stands for 0% of the guild level, and the back
    /// sprite's scale stands for 100%.
    /// </summary>
    Vector3 m_OriLevelForeScale = Vector3.zero;
    [SerializeField]
    GameObject m_GoEffectFull = null;
    [SerializeField]
    GameObject m_GoEffectUp = null;
    [SerializeField]
    GameObject m_Content = null;
    [SerializeField]
    TweenFilledSprite m_Tweener = null;

    byte m_CurRound = 0;
    uint m_CurLevelScore = 0;
    uint m_CurLevelMaxScore = 0;
    float m_PerRoundMark = 0;
    /// <summary>
    /// Set while m_Tweener plays; RefreshScore drops every incoming score until OnFinishTween
    /// clears it.
    /// </summary>
    bool m_IsTweening = false;   

    void Awake()
    {
        m_Content.SetActive(false);
        m_GoEffectFull.SetActive(false);
        m_GoEffectUp.SetActive(false);
        if (null != m_Tweener)
        {
            m_Tweener.enabled = false;
        }
        GlobalFunc.SetFont(this.gameObject);
        m_OriLevelForeScale = m_SprLevelFore.transform.localScale;
    }

    void OnEnable()
    {
        Messenger<object>.AddListener("FAIRYSCORE_SHOW", Init);
        Messenger <int >.AddListener ("FAIRYSCORE_SETALLCOMBOMARK", SetAllComboMark);
        Messenger<uint, uint>.AddListener("FAIRYSCORE_REFRESHSCORE", RefreshScore);
    }

    void OnDisable()
    {
        Messenger<object>.RemoveListener("FAIRYSCORE_SHOW", Init);
        Messenger <int >.RemoveListener ("FAIRYSCORE_SETALLCOMBOMARK", SetAllComboMark);
        Messenger<uint, uint>.RemoveListener("FAIRYSCORE_REFRESHSCORE", RefreshScore);
    }

    /// <summary>
    /// 显示仙女大赛分数统计
    /// </summary>
    /// <param name="param">父节点</param>
    void Init(object param)
    {
        // Anything but a Transform is rejected with an error and the panel stays hidden; otherwise
        // it is reparented with its local transform reset to the parent's origin.
        Transform paraentTrans = param as Transform;
        if (null != paraentTrans)
        {
            transform.parent = paraentTrans;
            m_Content.SetActive(true);
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
        }
        else
        {
            Debug.LogError("DanceGroupFairyTeamScore.Init parent can not be null");
        }
    }

    /// <summary>
    /// 设置所有人应该可以获得的最高总分
    /// </summary>
    /// <param name="allComboMark"></param>
    void SetAllComboMark(int allComboMark)
    {
        m_CurRound = 0;
        m_CurLevelScore = DanceGroupFairyData.m_nCurLevelScore;
        m_CurLevelMaxScore = DanceGroupFairyData.m_nCurLevelMaxScore;
        // Example: allComboMark 1000 over 5 rounds gives 200 per round; the float cast keeps
        // fractions, so 1001 gives 200.2.
        m_PerRoundMark = m_AllRound > 0 ? (float)allComboMark / m_AllRound : allComboMark;
        RefreshScore(0,0);
        RefreshLevelProgress(0);
    }

    /// <summary>
    /// 输入我的积分，再加上别人的积分，显示公会级别进度
    /// </summary>
    /// <param name="myMark"></param>
    /// <param name="allMark"></param>
    void RefreshScore(uint myMark, uint allMark)
    {
        if (!m_IsTweening)
        {//如果正在动画播放就不执行
            float progress = 0;
            if (m_PerRoundMark > 0)
            {
                // Example: 200 per round, m_CurRound 2, myMark 450 gives 2.25 - 2 = 0.25 of the
                // third round; with m_PerRoundMark 0 progress stays 0 and rounds never advance.
                progress = myMark / m_PerRoundMark - m_CurRound;
            }
            RefreshMyProgress(progress);
            // Only a completed round passes allMark to the guild-level bar, so that bar moves once
            // per round.
            if (progress >= 1)
            {
                RefreshLevelProgress(allMark);               
                m_GoMyThumb.SetActive(false);
                if (null != m_GoEffectFull)
                {
                    m_GoEffectFull.SetActive(true);
                }
                if (null != m_GoEffectUp)
                {
                    m_GoEffectUp.SetActive(true);
                }
                if (null != m_Tweener)
                {
                    m_Tweener.Reset();
                    m_Tweener.from = 1f;
                    // Tweens the personal bar from full down to the overflow into the next round,
                    // e.g. progress 1.25 tweens from 1 to 0.25; OnFinishTween is called by name on
                    // this object at the end.
                    m_Tweener.to = progress - 1f;
                    m_Tweener.eventReceiver = gameObject;
                    m_Tweener.callWhenFinished = "OnFinishTween";
                    m_Tweener.Play(true);
                    m_IsTweening = true;
                }
                ++m_CurRound;
            }
        }
    }

    void RefreshMyProgress(float progress)
    {
        Vector3 oldDir = Vector3.zero;
        if (null != m_SprMyFore)
        {
            m_SprMyFore.fillAmount = progress;
            if (null != m_GoMyThumb)
            {
                if (progress > m_EffectMinValue)
                {
                    m_GoMyThumb.SetActive(true);
                    // Uses the foreground's local scale as the thumb position with x scaled by
                    // clamped progress, e.g. scale x 300 and progress 0.4 give x 120.
                    oldDir = m_SprMyFore.cachedTransform.localScale;
                    oldDir.x *= Mathf.Clamp01(progress);
                    m_GoMyThumb.transform.localPosition = oldDir;
                }
                else
                {
                    m_GoMyThumb.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 计算公会等级进度
    /// </summary>
    /// <param name="allMark"></param>
    void RefreshLevelProgress(uint allMark)
    {
        float progress = 0;
        if (m_CurLevelMaxScore > 0)
        {
            // Example: stored level score 300, allMark 200, maximum 1000 gives 0.5; a maximum of 0
            // leaves 0, and sums above the maximum clamp to 1.
            progress = Mathf.Clamp01((float)(allMark + m_CurLevelScore) / m_CurLevelMaxScore);
        }       
        if (null != m_SprLevelBack)
        {
            Vector3 value = Vector3.Lerp(m_OriLevelForeScale, m_SprLevelBack.cachedTransform.localScale, progress);
            if (null != m_SprLevelFore)
        {
            iTween.ScaleTo(m_SprLevelFore.gameObject, iTween.Hash("scale", value, "time", m_LevelTweenTime));
        }
            if (null != m_GoLevelThumb)
            {
                if (progress > m_EffectMinValue)
                {
                    m_GoLevelThumb.SetActive(true);
                    iTween.MoveTo(m_GoLevelThumb, iTween.Hash("position", value - m_OriLevelForeScale,
                        "islocal", true, "time", m_LevelTweenTime));
                }
                else
                {
                    m_GoLevelThumb.SetActive(false);
                }                
            }
            if (null != m_LblLevelScore)
            {
                // Example: progress 0.5 with 2 decimals gives 50.00 followed by the localized
                // percent sign.
                m_LblLevelScore.text = (progress * 100).ToString("F" + m_PresentDecimals) + SystemTips.GetTipsContent("All_PercentSign");
            }
        }
    }

    /// <summary>
    /// Hides both effects, re-shows the personal thumb only when the remaining fill is above 0.1,
    /// and lets RefreshScore process scores again.
    /// </summary>
    void OnFinishTween()
    {
        m_GoEffectFull.SetActive(false);
        m_GoEffectUp.SetActive(false);
        if (null != m_SprMyFore && (m_SprMyFore.fillAmount > 0.1) && null != m_GoMyThumb)
        {
            m_GoMyThumb.SetActive(true);
        }
        m_IsTweening = false;
    }
}
