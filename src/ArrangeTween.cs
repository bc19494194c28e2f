/*
 * Drives two inspector-assigned groups of scale and alpha tweens together: Play restarts only
 * those whose objects are active in the hierarchy, and Stop halts every one, active or not, and
 * sets it to its end value.
 */
using UnityEngine;

public class ArrangeTween : MonoBehaviour {

    [SerializeField]
    TweenScale[] m_ScaleTween;
    [SerializeField]
    TweenAlpha[] m_AlphaTween;


    public void Play( )
    {
        for ( int i = 0; i < m_ScaleTween.Length; ++i )
        {
            if ( m_ScaleTween[i].gameObject.activeInHierarchy )
            {
                m_ScaleTween[i].Reset( );
                m_ScaleTween[i].Play( true );
            }
        }
        for ( int i = 0; i < m_AlphaTween.Length; ++i )
        {
            if ( m_AlphaTween[i].gameObject.activeInHierarchy )
            {
                m_AlphaTween[i].Reset( );
                m_AlphaTween[i].Play( true );
            }
        }
    }

    public void Stop( )
    {
        for ( int i = 0; i < m_ScaleTween.Length; ++i )
        {
            // Disabling the component stops its per-frame updates, so the end value written next
            // is not overwritten afterwards.
            m_ScaleTween[i].enabled = false;
            m_ScaleTween[i].scale = m_ScaleTween[i].to;
        }
        for ( int i = 0; i < m_AlphaTween.Length; ++i )
        {
            m_AlphaTween[i].enabled = false;
            m_AlphaTween[i].alpha = m_AlphaTween[i].to;
        }
    }

}
