/*
 * Plays a short tap-hint animation. BeginGuide resets the timer and shows the object, then Update
 * changes the hand sprite as time passes. After 0.3 seconds the object hides itself, and Update
 * stops running.
 */
using UnityEngine;

public class COsuClickGuide : COsuGuide
{
    [SerializeField]
    private UISprite m_GuideHand;

    private float m_fTime;

    public override float GuideOffsetTime
    {
        get
        {
            return 0.3f;
        }
    }

	public override void BeginGuide()
	{
		if (m_GuideHand != null)
		{
			m_fTime = 0f;
			gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Sprite frames by elapsed time: up to 0.04 s the first name, up to 0.12 s the second, then
	/// the third until the object deactivates.
	/// </summary>
	void Update()
    {
        m_fTime += Time.deltaTime;
        if (m_fTime > 0.3f)
        {
            gameObject.SetActive(false);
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
}
