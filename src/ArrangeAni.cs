/*
 * Flies an item icon from a screen point to a target spot, then hides it after a delay. Show
 * converts the screen position through m_Camera and plays the position and scale tweens toward
 * m_TargetPos. It may also start the target's own scale tween. Once OnArrangeEnd runs, Update
 * waits mHideTime seconds and calls Hide, which plays m_ContentTween; OnTweenEnd then resets the
 * target scale and deactivates the content. The flags mArrangeEnd and mInTweenTarget carry this
 * state between calls, and a new Show clears any pending hide.
 */
using UnityEngine;

public class ArrangeAni : MonoBehaviour
{
    [SerializeField]
    private UITexture m_IconTexture = null;

    [SerializeField]
    private GameObject m_Content = null;
    [SerializeField]
    private Transform m_TargetPos = null;
    [SerializeField]
    private TweenPosition m_TweenPos = null;
    [SerializeField]
    private TweenScale m_TweenScale = null;
    [SerializeField]
    private TweenPosition m_ContentTween = null;
    [SerializeField]
    private TweenScale m_TargetTweenScale = null;
    [SerializeField]
    private Camera m_Camera = null;

    [SerializeField]
    private float mHideTime = 2;

    private bool mArrangeEnd = false;
    private bool mInTweenTarget = false;
    private float mBeginHideTime = 0;

    public void Init()
    {
        m_Content.SetActive(false);
        // Places the hidden content at the end pose of m_ContentTween, the same pose that Hide's
        // tween moves it to.
        m_Content.transform.localPosition = m_ContentTween.to;
    }

    public void Show(Vector3 screenPos, string texName)
    {
        Texture icon =  PrideLor.Client.Loader.IconLoader.GetTexture(texName);
        // If IconLoader has no texture for the name yet, Show does nothing at all.
        if (icon != null)
        {
            m_TweenPos.enabled = false;
            m_TweenScale.enabled = false;
            m_ContentTween.enabled = false;

            m_Content.SetActive(true);
            m_Content.transform.localPosition = m_ContentTween.from;
            m_IconTexture.mainTexture = icon;
            m_IconTexture.cachedTransform.localScale = PrideLor.Client.Common.CommonFunc.GetTextureScale(icon);
            m_IconTexture.gameObject.SetActive(true);
            m_TweenScale.from = m_IconTexture.cachedTransform.localScale;
            // The icon is placed in world space from the screen point, and then its local z is
            // forced to 0 so it lies in its parent's plane. That local point becomes the start of
            // the position tween.
            m_IconTexture.cachedTransform.position = m_Camera.ScreenToWorldPoint(screenPos);
            Vector3 tempPos = m_IconTexture.cachedTransform.localPosition;
            tempPos.z = 0;
            m_IconTexture.cachedTransform.localPosition = tempPos;

            m_TweenPos.from = tempPos;
            m_TweenPos.to = m_TargetPos.localPosition;

            mArrangeEnd = false;

            m_TweenPos.Reset();
            m_TweenPos.Play(true);
            m_TweenScale.Reset();
            m_TweenScale.Play(true);

            // Starts the target's scale tween only when it is not already running and the target
            // is not already at its end scale. OnTweenEnd clears mInTweenTarget again.
            if (!mInTweenTarget && m_TargetTweenScale.transform.localScale != m_TargetTweenScale.to)
            {
                mInTweenTarget = true;

                m_TargetTweenScale.Reset();
                m_TargetTweenScale.Play(true);
            }
        }
    }

    public void Hide()
    {
        m_IconTexture.mainTexture = null;
        m_IconTexture.gameObject.SetActive(false);
        m_ContentTween.Reset();
        m_ContentTween.Play(true);
    }

    private void Update()
    {
        if (mArrangeEnd && mBeginHideTime < Time.time)
        {
            Hide();

            mArrangeEnd = false;
        }
    }

    private void OnTweenEnd()
    {
        mInTweenTarget = false;
        m_TargetTweenScale.transform.localScale = m_TargetTweenScale.from;

        m_Content.SetActive(false);
    }

    private void OnArrangeEnd()
    {
        // Example: with mHideTime 2 and Time.time 10, Update hides the icon on the first frame
        // after time 12.
        mBeginHideTime = Time.time + mHideTime;
        mArrangeEnd = true;
    }
}
