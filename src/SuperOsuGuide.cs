/*
 * Shows hand guides that demonstrate how to hit each operator type, and passes touch input on to a
 * broken slider. Each guide overrides BeginGuide to activate its object and GuideOffsetTime to
 * give how far ahead, in seconds, it should start. The click and short-slider guides then animate
 * in Update and deactivate themselves once that time has passed, which also stops their Update.
 */
using UnityEngine;

public class CSuperOsuBrokenSliderGuide : CSuperOsuGuide
{
    override public void BeginGuide()
    {
        gameObject.SetActive( true );
    }

    override public float GuideOffsetTime
    {
        get
        {
            return 0.3f;
        }
    }
}

public class CSuperOsuClickGuide : CSuperOsuGuide
{
    [SerializeField]
    private UISprite m_GuideHand;

    /// <summary>
    /// Seconds since BeginGuide; Update advances it only while the object is active.
    /// </summary>
    private float m_fTime = 0;
    override public float GuideOffsetTime
    {
        get
        {
            return 0.3f;
        }
    }

    override public void BeginGuide()
    {
        // Without a hand sprite the guide is not activated.
        if ( null != m_GuideHand )
        {
            m_fTime = 0;
            gameObject.SetActive( true );
        }

    }

    void Update()
    {
        m_fTime += Time.deltaTime;
        // Cycles the hand frames over 0.3 s, matching GuideOffsetTime, then hides the guide.
        if ( m_fTime > 0.3f )
        {
            gameObject.SetActive( false );
        }
        else if ( m_fTime > 0.16f )
        {
            m_GuideHand.spriteName = "shouzhi0001";
        }
        else if ( m_fTime > 0.12f )
        {
            m_GuideHand.spriteName = "shouzhi0001";
        }
        else if ( m_fTime > 0.08f )
        {
            m_GuideHand.spriteName = "shouzhi0000";
        }
        else if ( m_fTime > 0.04f )
        {
            m_GuideHand.spriteName = "shouzhi0000";
        }
        else
        {
            m_GuideHand.spriteName = "shouzhi";
        }
    }
}

public class CSuperOsuGuide : MonoBehaviour
{
    virtual public float GuideOffsetTime
    {
        get
        {
            return 0;
        }
    }

    virtual public void BeginGuide()
    {

    }
}

public class CSuperOsuLongPressGuide : CSuperOsuGuide
{
    [SerializeField]
    private UISprite m_SpriteHand;
    /// <summary>
    /// Shows a single held-hand frame; this guide does not hide itself.
    /// </summary>
    override public void BeginGuide()
    {
        gameObject.SetActive( true );
        m_SpriteHand.spriteName = "shouzhi0000";
    }

    override public float GuideOffsetTime
    {
        get
        {
            return 0.3f;
        }
    }
}

public class CSuperOsuShortSliderGuide : CSuperOsuGuide
{
    [SerializeField]
    private UISprite m_GuideHand;
    private float m_fTime = 0;

    private Vector3 m_Src = new Vector3( 0, 0, 0 );
    private Vector3 m_des = new Vector3( 90.0f, 0, 0 );
    override public float GuideOffsetTime
    {
        get
        {
            return 0.45f;
        }
    }

    override public void BeginGuide()
    {
        if ( null != m_GuideHand )
        {
            m_fTime = 0;

            gameObject.SetActive( true );
            // Moves the parent back to the start point and clears its rotation, so every run
            // starts from the same place.
            transform.parent.localPosition = m_Src;
            transform.parent.rotation = Quaternion.Euler( Vector3.zero );
        }

    }

    void Update()
    {
        m_fTime += Time.deltaTime;
        // Frames change during the first 0.2 s, then the hand moves, and the guide hides at 0.45
        // s, its GuideOffsetTime.
        if ( m_fTime >= 0.45f )
        {
            gameObject.SetActive( false );
        }
        else if ( m_fTime > 0.2f )
        {
            // The lerp factor works out to (t − 0.2) / 0.15: it is 0 at t 0.2 and 1 at t 0.35.
            // Vector3.Lerp clamps later values, so the parent reaches m_des, 90 units along x, at
            // 0.35 s and stays there.
            TweenMoveto( ( 0.15f + m_fTime - 0.35f ) / 0.15f, m_Src, m_des );
        }
        else if ( m_fTime > 0.16f )
        {
            m_GuideHand.spriteName = "shouzhi0001";
        }
        else if ( m_fTime > 0.12f )
        {
            m_GuideHand.spriteName = "shouzhi0001";
        }
        else if ( m_fTime > 0.08f )
        {
            m_GuideHand.spriteName = "shouzhi0000";
        }
        else if ( m_fTime > 0.04f )
        {
            m_GuideHand.spriteName = "shouzhi0000";
        }
        else
        {
            m_GuideHand.spriteName = "shouzhi";
        }
    }


    void TweenMoveto( float time, Vector3 src, Vector3 des )
    {
        transform.parent.localPosition = Vector3.Lerp( src, des, time );
    }
}

/// <summary>
/// Receives press and drag events on the touch area and passes them to the linked broken slider, if
/// one is set.
/// </summary>
public class CSuperOsuBrokenSlideTouch : MonoBehaviour
{
    [SerializeField]
    private CSuperOsuBrokenSliderMono m_BrokenSlide;

    void OnPress( bool isPress )
    {
        if ( null != m_BrokenSlide )
        {
            // Forwards both press and release to the slide.
            m_BrokenSlide.OnPress( isPress );
        }
    }

    void OnDrag( Vector2 delta )
    {
        if ( null != m_BrokenSlide )
        {
            m_BrokenSlide.OnDrag( delta );
        }
    }
}
