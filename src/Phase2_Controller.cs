/*
 * Holds rhythm-mode layout constants and one finger's touch state. CRhythmFingerInfo keeps a
 * touch's finger id, press time and position. It shows a Begin effect on press, a Circle once held
 * 0.5 s, a Trail while dragging, and hides all effects on release. Each finger creates its effect
 * objects once through RhythmAnimation and places them after converting the touch to UI space.
 */
using UnityEngine;

public class CRhythmMode
{
    public static float BallShowScale = 1.0f;

    public static float BallDiameter = 54.0f;   //节奏球的外圈直径
    /// <summary>
    /// The areas are computed once at static init from BallDiameter 54: check right 70.2, check
    /// left 64.8, miss right 108. Later changes to BallDiameter do not update them.
    /// </summary>
    public static float CheckAreaRight = BallDiameter * 1.3f;
    public static float CheckAreaLeft = BallDiameter * 1.2f;
    public static float MissAreaRight = BallDiameter * 2.0f;
    public static int BeatCountMax = 16;           //节奏拍子的最大数
    public static int OperatorFingerMax = 2;       //节奏拍子的手指数
    
    public static float DownDirection_OffsetRadian = 45.0f; //判断向下的划拉动作的夹角，
    public static float SlantDirection_OffsetRadian = 30.0f; //斜的方向的角度，一般是在30度左右

}

public class CRhythmFingerInfo
{
    /// <summary>
    /// -1 means no touch, which IsTouching tests as below zero.
    /// </summary>
    public int             m_nTouchID = -1;
    public float           m_fPressTime;
    public Vector3         m_posTouch;

    /// <summary>
    /// One effect object per RhythmClickEffect value, indexed by its byte value.
    /// </summary>
    GameObject[]           m_arrClickEffect = new GameObject[(byte)RhythmClickEffect.ENUM_COUNT];
    RhythmAnimation        m_Animation;

    public CRhythmFingerInfo(RhythmAnimation ani)
    {
        m_Animation = ani;
        InitData();
    }

    public bool IsTouching()
    {
        return m_nTouchID >= 0;
    }

    void InitData()
    {
        for (byte i = 0; i < (byte)RhythmClickEffect.ENUM_COUNT; i++)
        {
            m_arrClickEffect[i] = m_Animation.CreateClickEffect((RhythmClickEffect)i);
        }
    }

    public void ClearData()
    {
        m_nTouchID = -1;
        m_fPressTime = 0;
        m_posTouch = Vector3.zero;
        HideClickEffectAll();
    }

    public void OnUpdate()
    {
        if ( IsTouching() )
        {
            // Hold time uses match time, not frame time. Pressed at 10.0, the Circle shows from
            // 10.5 on every update until release.
            float fPressTime = m_Animation.Match.CurrentTime - m_fPressTime;
            if (fPressTime >= 0.5f)
            {
                PlayClickEffect( RhythmClickEffect.Circle, m_posTouch );
            }
        }
    }

    public void OnPress( int nTouchIndex )
    {
        // nTouchIndex indexes this frame's Input touches; the stored fingerId stays stable across
        // frames.
        Touch oTouch = Input.GetTouch(nTouchIndex);
        m_nTouchID = oTouch.fingerId;
        m_fPressTime = m_Animation.Match.CurrentTime;
        m_posTouch.x = oTouch.position.x;
        m_posTouch.y = oTouch.position.y;
        m_posTouch.z = 0;

        // Hiding first turns Begin off then on again, even if it is still showing from an earlier
        // press.
        HideClickEffect( RhythmClickEffect.Begin );
        PlayClickEffect(RhythmClickEffect.Begin, m_posTouch);
    }

    public void OnRelease( int nTouchIndex )
    {
        ClearData();
    }

    public void OnDrag( int nTouchIndex )
    {
        Touch oTouch = Input.GetTouch(nTouchIndex);
        // Circle is hidden on each drag, but OnUpdate shows it again while the touch has lasted
        // 0.5 s or more.
        HideClickEffect( RhythmClickEffect.Circle );

        m_posTouch.x = oTouch.position.x;
        m_posTouch.y = oTouch.position.y;
        m_posTouch.z = 0;
        PlayClickEffect( RhythmClickEffect.Trail, m_posTouch );
    }

    void PlayClickEffect(RhythmClickEffect effect, Vector3 pos)
    {
        // Values from Circle up to ENUM_COUNT-1 are placed; anything else only logs an error.
        if (effect >= RhythmClickEffect.Circle && effect < RhythmClickEffect.ENUM_COUNT)
        {
            pos = m_Animation.ConvertOperatorToUI(pos);
            m_arrClickEffect[(byte)effect].transform.position = pos;
            m_arrClickEffect[(byte)effect].SetActive(true);
        }
        else
        {
            Debug.LogError("PlayClickEffect error: Invalid type of click effect. " + effect.ToString());
        }
    }

    void HideClickEffect(RhythmClickEffect effect)
    {
        if (effect >= RhythmClickEffect.Circle && effect < RhythmClickEffect.ENUM_COUNT)
        {
            m_arrClickEffect[(byte)effect].SetActive(false);
        }
        else
        {
            Debug.LogError("PlayClickEffect error: Invalid type of click effect. " + effect.ToString());
        }
    }

    void HideClickEffectAll()
    {
        // Steps through every effect value from Circle to ENUM_COUNT-1 so no effect stays visible.
        for (RhythmClickEffect effect = RhythmClickEffect.Circle; effect < RhythmClickEffect.ENUM_COUNT; effect++)
        {
            HideClickEffect(effect);
        }
    }


}
