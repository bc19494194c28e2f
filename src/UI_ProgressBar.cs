/*
 * Animates a bar and its percent label toward a target between 0 and 100. InitProgressBar takes
 * the foreground's current scale as 100% and resets to 0. SetTargetPercent sets a speed that
 * covers the gap in the move time, Update steps toward the target each frame, and ShowPercent
 * draws the value.
 */
using UnityEngine;

/// <summary>
/// A percentage bar (a player's download progress): after InitProgressBar it starts at 0 and moves
/// toward each percent set with SetTargetPercent, taking the given time for each move.
/// </summary>
public class UI_ProgressBar : MonoBehaviour
{
    [SerializeField]
    private UISprite m_Foreground = null;
    [SerializeField]
    private UILabel m_PercentLabel = null;

    private float m_fMoveTime = 0.3f;
    private float m_fPercent = 0f;
    private float m_fTarget = 0f;
    private float m_fSpeed = 0f;
    private Vector3 m_FullScale = Vector3.one;

    public float Percent
    {
        get { return m_fPercent; }
    }

    public void InitProgressBar(float fMoveTime)
    {
        // A zero or negative move time becomes 0, so each SetTargetPercent jumps straight to its
        // target.
        m_fMoveTime = fMoveTime > 0f ? fMoveTime : 0f;
        if (m_Foreground != null)
        {
            m_FullScale = m_Foreground.cachedTransform.localScale;
        }
        m_fPercent = 0f;
        m_fTarget = 0f;
        m_fSpeed = 0f;
        ShowPercent();
    }

    public void SetTargetPercent(float fPercent)
    {
        m_fTarget = Mathf.Clamp(fPercent, 0f, 100f);
        if (m_fMoveTime > 0f)
        {
            // From 20 to 80 with 0.3 s, the speed is 60 / 0.3 = 200 percent per second.
            m_fSpeed = Mathf.Abs(m_fTarget - m_fPercent) / m_fMoveTime;
        }
        else
        {
            m_fPercent = m_fTarget;
            ShowPercent();
        }
    }

    void Update()
    {
        if (m_fPercent != m_fTarget)
        {
            // MoveTowards never passes the target, so the value ends exactly on it and Update
            // stops.
            m_fPercent = Mathf.MoveTowards(m_fPercent, m_fTarget, m_fSpeed * Time.deltaTime);
            ShowPercent();
        }
    }

    private void ShowPercent()
    {
        if (m_Foreground != null)
        {
            Vector3 scale = m_FullScale;
            scale.x = m_FullScale.x * m_fPercent / 100f;
            m_Foreground.cachedTransform.localScale = scale;
        }
        if (m_PercentLabel != null)
        {
            // The cast truncates, so 99.7 shows "99%".
            m_PercentLabel.text = ((int)m_fPercent).ToString() + "%";
        }
    }
}
