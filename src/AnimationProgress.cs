/*
 * Drives a legacy Animation clip forward to a chosen fraction of its length and holds it there,
 * like a progress bar. InitAniProgress must run first: it finds the Animation, picks the clip,
 * caches its state and length, and resets it to time zero at speed zero. PlayToProgress turns a 0
 * to 100 value into a target time and starts the clip only if it is behind that time. Update then
 * checks each frame and freezes the clip once it reaches the target.
 */
using UnityEngine;

public class AnimationProgress : MonoBehaviour
{
    //实际的动画播放器
    [SerializeField]
    private Animation m_Animation;
    //实际的动画名称  默认情况取动画中第一段Clip
    [SerializeField]
    private string m_strClipName;
    //动画播放状态
    private AnimationState m_AniState;
    //当前是否正在处理进度动画
    private bool m_isDoAni;
    //动画的总长度
    private float m_nAniLen;
    //整体动画要到的目标时间
    private float m_nTargetTime;

    public void InitAniProgress()
    {
        if (m_Animation == null)
        {
            m_Animation = this.gameObject.GetComponent<Animation>();
        }

        if (m_Animation != null)
        {
            if (string.IsNullOrEmpty(m_strClipName))
            {
                // With no clip name set, the Animation's default clip is used.
                m_strClipName = m_Animation.clip.name;
            }

            m_AniState = m_Animation[m_strClipName];
            m_nAniLen = m_AniState.length;
            ResetProgress();
        }
        else
        {
            Debug.LogError("AnimationProgress Start,Current GameObject Has No Component Animation : " + gameObject.name);
        }
    }

    /// <summary>
    /// 动画播放完成状态
    /// </summary>
    public bool IsPlaying
    {
        get {
            if(m_Animation != null)
            {
                return m_Animation.isPlaying;
            }

            return false;
        }
    }

    /// <summary>
    /// 过渡到指定进度的百分比
    /// </summary>
    /// <param name="nProgress">进度 从0到100</param>
    public void PlayToProgress(byte nProgress)
    {
        // Example: a 2-second clip with nProgress 50 gives a target of 1.0 s, and 100 gives the
        // full 2.0 s.
        m_nTargetTime = m_nAniLen * nProgress / 100.0f;

        if(m_AniState == null)
        {
            return;
        }

        // Progress only moves forward: a target at or behind the current time freezes the clip
        // where it is rather than rewinding.
        if(m_AniState.time< m_nTargetTime)
        {
            m_AniState.speed = 1f;
            m_isDoAni = true;
        }
        else
        {
            m_AniState.speed = 0f;
            m_isDoAni = false;
        }
    }

    public void ResetProgress()
    {
        if (m_AniState != null)
        {
            m_AniState.time = 0;
            m_AniState.speed = 0;
            m_isDoAni = false;

            // Playing at speed zero keeps the state active at time zero, so the first frame shows
            // and Update's isPlaying check can pass once speed is raised.
            m_Animation.Play(m_strClipName, PlayMode.StopAll);
        }
        else
        {
            Debug.LogError("AnimationProgress ResetProgress, m_AniState can not be null.");
        }
    }

    private void Update()
    {
        // Skips the frame unless a forward move is pending and the clip is active.
        if(m_isDoAni == false || m_Animation.isPlaying == false)
        {
            return;
        }

        // The check runs after time has advanced, so the clip can stop up to one frame past the
        // exact target.
        if(m_AniState.time >=m_nTargetTime)
        {
            m_isDoAni = false;
            m_AniState.speed = 0f;
        }
    }
}
