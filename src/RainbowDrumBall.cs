/*
 * A rhythm ball that carries its colour type, a key-ball flag and a round index, and plays a jelly
 * animation when shown. Its scale tween is paused while the jelly plays and is turned back on by
 * an animation event fired at the end of the clip.
 */
using UnityEngine;

public class RainbowDrumBall : MonoBehaviour
{
    [SerializeField]
    private RainbowBallType m_BallType;

    public RainbowBallType BallType
    {
        get { return m_BallType; }
    }

    [SerializeField]
    private Animation m_JellyAni;
    [SerializeField]
    private TweenScale m_Tween;
    private bool mKeyBall;
    public bool IsKeyBall
    {
        get { return mKeyBall; }
        set { mKeyBall = value; }
    }

    private int mRoundIndex;
    public int RoundIndex
    {
        get { return mRoundIndex; }
        set { mRoundIndex = value; }
    }


    private void Start()
    {
        AddNoticer();
    }

    private void AddNoticer()
    {
        CAniEventNoticer playerNoticer = m_JellyAni.gameObject.GetComponent<CAniEventNoticer>();
        if (null == playerNoticer)
        {
            // The end event is added only when the noticer is first attached, so a noticer that is
            // already present does not get a second end event.
            playerNoticer = m_JellyAni.gameObject.AddComponent<CAniEventNoticer>();
            playerNoticer.Bind(m_JellyAni, this.gameObject);

            AnimationEvent e = new AnimationEvent();
            e.time = m_JellyAni.clip.length;
            e.functionName = "OnAniEnd";
            playerNoticer.AddAniEvent(m_JellyAni.clip.name, e);
        }
    }

    public void OnShow()
    {
        m_Tween.enabled = false;
        // Resetting the scale clears whatever the paused tween left behind, so the jelly always
        // starts from full size.
        this.gameObject.transform.localScale = Vector3.one;
        if (null != m_JellyAni)
        {
            m_JellyAni.Play();
        }
    }

    private void OnAniEnd(AnimationEvent e)
    {
        m_Tween.enabled = true;
    }


}
