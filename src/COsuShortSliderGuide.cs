/*
 * Plays a swipe hint. BeginGuide resets the timer and puts the parent back at its start with no
 * rotation. Update shows the tap frames for 0.2 seconds, slides the parent toward x = 90, and
 * hides the object at 0.45 seconds.
 */
using UnityEngine;

public class COsuShortSliderGuide : COsuGuide
{
    [SerializeField]
    private UISprite m_GuideHand;

    private float m_fTime;

    private Vector3 m_Src = new Vector3(0, 0, 0);

    private Vector3 m_des = new Vector3(90, 0, 0);

    public override float GuideOffsetTime
    {
        get
        {
            return 0.45f;
        }
    }

	public override void BeginGuide()
	{
		if (m_GuideHand != null)
		{
			m_fTime = 0f;
			gameObject.SetActive(true);
			
			transform.parent.localPosition = m_Src;
			transform.parent.rotation = Quaternion.Euler(Vector3.zero);
		}
	}

	// Update is called once per frame
    void Update()
    {
        m_fTime += Time.deltaTime;
        if (m_fTime >= 0.45f)
        {
            gameObject.SetActive(false);
        }
        else if (m_fTime > 0.2f)
        {
            // The lerp factor works out to (m_fTime - 0.2) / 0.15, so the move runs from 0.2 s to
            // 0.35 s; at 0.275 s it is 0.5, giving x = 45. Vector3.Lerp clamps the factor, so the
            // parent rests at the end point until 0.45 s. No sprite changes here, so the hand
            // keeps its last frame while it moves.
            TweenMoveto((0.15f + m_fTime - 0.35f) / 0.15f, m_Src, m_des);
        }
        else if (m_fTime > 0.16f)
        {
            m_GuideHand.spriteName = "shouzhi0001";
        }
        else if (m_fTime > 0.12f)
        {
            m_GuideHand.spriteName = "shouzhi0001";
        }
        else if (m_fTime > 0.08f)
        {
            m_GuideHand.spriteName = "shouzhi0000";
        }
        else if (m_fTime > 0.04f)
        {
            m_GuideHand.spriteName = "shouzhi0000";
        }
        else
        {
            m_GuideHand.spriteName = "shouzhi";
        }
    }

    /// <summary>
    /// Moves the parent transform rather than this object, so everything under that parent slides
    /// together.
    /// </summary>
    void TweenMoveto(float time, Vector3 src, Vector3 des)
    {
        transform.parent.localPosition = Vector3.Lerp(src, des, time);
    }
}
