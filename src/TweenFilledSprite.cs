/*
 * Tweens the fill amount of a filled UISprite on the same object between from and to. Awake caches
 * the sprite only if its type is Filled. Otherwise the fillAmount property reads 0 and ignores
 * writes. Begin starts or reuses the tween through the base Begin and starts from the sprite's
 * current fill. For a zero or negative duration it samples the tween at its end and disables it.
 */
using UnityEngine;

public class TweenFilledSprite : UITweener
{
    [SerializeField]
    public float from = 1f;
    [SerializeField]
    public float to = 0f;

    /// <summary>
    /// Null when the object has no UISprite or its type is not Filled, and every access below
    /// checks it.
    /// </summary>
    private UISprite m_Sprite;

    public float fillAmount
    {
        get
        {
            if (m_Sprite != null)
            {
                if (m_Sprite.type == UISprite.Type.Filled)
                {
                    return m_Sprite.fillAmount;
                }
                else
                {
                    Debug.LogWarning("TweenFilledSprite.fillAmount.get m_Sprite.type is not UISprite.Type.Filled");
                }
            }
            // Also reached when m_Sprite is null, so a tween begun on an object without a filled
            // sprite starts from 0.
            return 0f;
        }

        set
        {
            if (m_Sprite != null && m_Sprite.type == UISprite.Type.Filled)
            {
                m_Sprite.fillAmount = value;
            }
        }
    }

    void Awake()
    {
        if (m_Sprite == null)
        {
            m_Sprite = GetComponent<UISprite>();
            if(m_Sprite == null || m_Sprite.type!=UISprite.Type.Filled)
            {
                m_Sprite = null;
            }
        }
    }

    static public TweenFilledSprite Begin(GameObject go, float duration, float fillAmount)
    {
        TweenFilledSprite sprFill = null;
        if (go != null)
        {
            sprFill = Begin<TweenFilledSprite>(go, duration);
            if(sprFill != null)
            {
                sprFill.from = sprFill.fillAmount;
                sprFill.to = fillAmount;
                // For example, Begin(go, 0, 0.5f) samples at factor 1, which sets the fill to 0.5
                // at once, then disables the component so no later update runs.
                if(duration <= 0f)
                {
                    sprFill.Sample(1f, true);

                    sprFill.enabled = false;
                }
            }
            else
            {
                Debug.LogError("TweenFilledSprite.Begin comp can not be null");
            }
        }
        return sprFill;
    }

    /// <summary>
    /// With from 1, to 0 and factor 0.25, the fill becomes 0.75.
    /// </summary>
    override protected void OnUpdate(float factor, bool isFinished) { fillAmount = Mathf.Lerp(from, to, factor); }
}
