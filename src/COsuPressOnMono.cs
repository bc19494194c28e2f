/*
 * Drives a hold note: the player presses it, keeps the same touch on it while a line shrinks, and
 * the note ends as Perfect or Miss. OnPress records the Factor and touch ID at the moment of the
 * press. OnUpdate then compares the elapsed Factor with PressTime to size the line and track
 * reached ranks. ReInitOsuOp restores the full line and clears the press state for reuse.
 */
using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// ʱ䳤
/// </summary>
public class COsuPressOnMono : COsuOpBaseMono
{
    /// <summary>
    /// ʱ䳤¼
    /// </summary>
    [SerializeField]
    private UISprite m_LineSprite;
    /// <summary>
    /// ʱ䳤ͷ
    /// </summary>
    [SerializeField]
    private UISprite m_headSprite;
    /// <summary>
    /// ʱ形
    /// </summary>
    private float m_flength = 1f;
    /// <summary>
    /// ѹʱ
    /// </summary>
    private float m_fPressTime = 1f;

    /// <summary>
    /// ʱ䳤
    /// </summary>
    /// <param name="value">ֵ֮Ϊ1</param>
    public float Length
    {
        get { return m_flength; }
        set { m_flength = value; }
    }
    // ʱ䳤СΧΪ30ضΪС10̡ʱ䳤Ź󡣳̳ʱСʱͿͬʱΪ--жʱӰʱСС
    // ڼС׼Ϊ30ء
    static float s_MinLength = 30f;
    /// <summary>
    /// ʱ䳤СΧ
    /// </summary>
    public static float MinLength
    {
        // s_MinLength is static, so setting MinLength changes it for every instance.
        get { return s_MinLength; }
        set { s_MinLength = value; }
    }

    /// <summary>
    /// ѹʱ(λ룩
    /// </summary>
    public float PressTime
    {
        get { return m_fPressTime; }
        set { m_fPressTime = value; }
    }

    /// <summary>
    /// ѹʱ䳤Ҫʱ䣩
    /// </summary>
    private float m_RankInterval;
    public float RankInterval
    {
        get { return m_RankInterval; }
        set { m_RankInterval = value; }
    }

    /// <summary>
    /// m_bPress switches OnUpdate from the base behaviour to hold tracking, and m_bPressFactor is
    /// the Factor when the press began.
    /// </summary>
    private bool m_bPress;      //ѹ
    private float m_bPressFactor; //ѹʱʱ
    private int m_CurrnetRankCount; //ǰĵȼ
    /// <summary>
    /// The touch ID from the press is used each frame to confirm that the same finger is still on
    /// this note.
    /// </summary>
    private int m_TouchID = -1;  // -1ʾ¼ûյιһΪѡtouchId

    //ѹʼ
    private void OnPress(bool isPressed)
    {
        if (!IsEnd)
        {
            //1ؼ
            m_bPress = true;
            // Factor at the press is the zero point for measuring hold time in OnUpdate.
            m_bPressFactor = Factor;
            //2ظؼ
            RingScale.gameObject.SetActive(false);
            //3տ
            if (m_particle != null)
            {
                m_particle.Play();
            }
            m_TouchID = UICamera.currentTouchID;
        }
    }

    //ÿ֡.0
    public override void OnUpdate()
    {
        if (!IsEnd)
        {
            //δѹ
            if (!m_bPress)
            {
                // Before a press, the base class handles the note.
                base.OnUpdate();
            }
            else
            {//ѹ
                // Hold time is measured in Factor units. The line shrinks linearly, so with Length
                // 100, PressTime 1 and 0.25 held, fLeft = 100 * (1 - 0.25) = 75.
                float fCurrPressTime = Factor - m_bPressFactor;
                //ѹʱ֮ڣʱͲд
                if (fCurrPressTime <= m_fPressTime)
                {
                    //1ʱ
                    float fLeft = Length * (1 - fCurrPressTime / m_fPressTime);
                    //2ʱ䳤ʱͿɱʱᵼʱ
                    SetLineLength(fLeft);

                    //3ѹǰ
                    int nCurrRank = Mathf.FloorToInt(fCurrPressTime / RankInterval);
                    // The rank count only rises. With RankInterval 0.2 and 0.45 held, it reaches
                    // floor(2.25) = 2.
                    if (nCurrRank > m_CurrnetRankCount)
                    {
                        m_CurrnetRankCount = nCurrRank;
                    }

                    //4ڼȻ忪
                    UICamera.MouseOrTouch touch = UICamera.GetTouch(m_TouchID);
                    // Losing the touch, or having it move off this object, ends the hold as a Miss
                    // before PressTime is reached.
                    if (null == touch || touch.current != this.gameObject)
                    {
                        OnEnd(BeatResultRank.Miss);
                        return;
                    }
                }
                else
                {
                    //ʱŷÿ׷дֱӷߡ
                    OnEnd(BeatResultRank.Perfect);
                }
            }
        }
    }

    /// <summary>
    /// ߡ
    /// </summary>
    /// <param name="flen"></param>
    private void SetLineLength(float flen)
    {
        //UITextureı䳤
        Vector3 vSca = m_LineSprite.cachedTransform.localScale;
        // The line's scale never drops below 1, but the head still moves to the unclamped length.
        // For example, flen 0.5 gives scale 1 while the head sits at x 0.5.
        if (flen < 1)
        {
            vSca.x = 1;
        }
        else
        {
            vSca.x = flen;
        }
        m_LineSprite.cachedTransform.localScale = vSca;
        //ͷ˻ʼλ
        Vector3 vpos = m_headSprite.cachedTransform.localPosition;
        vpos.x = flen;
        m_headSprite.cachedTransform.localPosition = vpos;
    }

    /// <summary>
    /// init
    /// </summary>
    /// <param name="bCrazy"></param>
    /// <param name="foffset"></param>
    public override void ReInitOsuOp(bool bCrazy, float foffset)
    {
        base.ReInitOsuOp(bCrazy, foffset);
        // The base reinitialisation runs first, then the line and head go back to the full Length.
        SetLineLength(this.Length);
        m_bPress = false;
        m_bPressFactor = 0;
    }

    /// <summary>
    /// ε
    /// </summary>
    /// <param name="nRank"></param>
    public override void OnEnd(BeatResultRank nRank)
    {
        base.OnEnd(nRank);
        // Stops the press particles only if they are still running.
        if (m_particle != null && m_particle.isPlaying)
        {
            m_particle.Stop();
        }
    }
}
