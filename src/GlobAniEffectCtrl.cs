/*
 * Shows or hides an effect object and, when showing, plays its Animation clip, restarting it from
 * the start when it is stopped or has reached its end.
 */
using UnityEngine;
using PrideLor.Client.Common;

[System.Serializable]
public class GlobAniEffectCtrl
{
    [SerializeField]
    private GameObject m_GoEffect;
    [SerializeField]
    private Animation m_AniEffect;

    public void ShowEffect()
    {
        if (m_GoEffect != null)
        {
            m_GoEffect.SetActive(true);
        }

        if (m_AniEffect != null && m_AniEffect.gameObject.activeInHierarchy && m_AniEffect.clip != null)
        {
            AnimationState state = m_AniEffect[m_AniEffect.clip.name];
            if (state != null)
            {
                // Rewinds only when stopped or exactly at the end; a clip still mid-play continues
                // from where it is.
                if (!m_AniEffect.isPlaying || state.normalizedTime == 1.0f)
                {
                    state.normalizedTime = 0.0f;
                }

                m_AniEffect.Play();
            }
        }
    }

    public void HideEffect()
    {
        if (m_GoEffect != null)
        {
            m_GoEffect.SetActive(false);
        }

        if (m_AniEffect != null)
        {
            m_AniEffect.Stop();
        }
    }
}
