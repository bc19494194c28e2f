/*
 * Draws a rounded progress bar from three sprites: a fixed begin cap, a middle piece stretched
 * along the chosen axis, and an end cap moved to follow it. Start runs Init once to measure the
 * head length and the full track length from the sprites' initial layout, and then applies the
 * serialized value. Setting CurValue clamps the value, scales the middle piece and repositions the
 * end cap, so it depends on those lengths being measured first.
 */
using UnityEngine;

public class UIRoundCornerProcessBar : MonoBehaviour 
{
    public enum Direction : byte
    {
        Horizontal = 0,
        Vertical = 1,
    }

    #region Fields

    [SerializeField]
    private Direction m_Direction = Direction.Horizontal;

    [SerializeField]
    private UISprite m_picBegin;

    [SerializeField]
    private UISprite m_picTarget;

    [SerializeField]
    private UISprite m_picEnd;

    // max value is 1
    [SerializeField]
    private float m_nValue;


    private float m_nHeadLen;
    private float m_nMaxLen;
    #endregion

    public float CurValue
    {
        get { return m_nValue; }
        set { m_nValue = SetValue( value ); }
    }

    /// <summary>
    /// Clamps to the range 0.02 to 1, so the bar never collapses completely. For example, with a
    /// 200-unit track, a value of 0.5 scales the middle piece to 100, and 0 is shown as 0.02, or 4
    /// units.
    /// </summary>
    private float SetValue( float nValue )
    {
        if( nValue < 0.02f )
        {
            nValue = 0.02f;
        }
        else if( nValue > 1f )
        {
            nValue = 1f;
        }


        float nLen = nValue * m_nMaxLen;
        Vector3 vTarget = m_picTarget.transform.localScale;
        switch (m_Direction)
        {
            case Direction.Horizontal:
                {
                    vTarget = new Vector3(nLen, vTarget.y, vTarget.z);
                    break;
                }
            case Direction.Vertical:
                {
                    vTarget = new Vector3(vTarget.x, nLen, vTarget.z);
                    break;
                }
        }
        m_picTarget.transform.localScale = vTarget;
        MakeEndPicPos(nLen);

        return nValue;
    }

    /// <summary>
    /// Horizontal bars grow to the right, with the end cap at head plus length minus 1. Vertical
    /// bars grow downward, at head minus length plus 1. The 1 unit overlaps the cap onto the middle
    /// piece.
    /// </summary>
    private void MakeEndPicPos(float nLen)
    {
        switch (m_Direction)
        {
            case Direction.Horizontal:
                {
                    m_picEnd.transform.localPosition = new Vector3(m_nHeadLen + nLen - 1, 0, 0);
                    break;
                }
            case Direction.Vertical:
                {
                    m_picEnd.transform.localPosition = new Vector3(0, m_nHeadLen - nLen + 1, 0);
                    break;
                }
        }
    }

    #region Monobehaviour Methods
    /// <summary>
    /// m_nHeadLen is added to rather than assigned, so Init is meant to run once. For example, a
    /// horizontal begin cap of width 10 with the end cap at x 210 gives a head of 10 and a maximum
    /// length of 200.
    /// </summary>
    private void Init() 
    {
        switch (m_Direction)
        {
            case Direction.Horizontal:
                {
                    m_nHeadLen += m_picBegin.transform.localScale.x;
                    m_picTarget.transform.localPosition = new Vector3(m_nHeadLen, 0, 0);
                    m_nMaxLen = (m_picEnd.transform.localPosition.x - m_nHeadLen);
                    break;
                }
            case Direction.Vertical:
                {
                    m_nHeadLen -= m_picBegin.transform.localScale.y;
                    m_picTarget.transform.localPosition = new Vector3(0, m_nHeadLen, 0);
                    m_nMaxLen = Mathf.Abs(m_picEnd.transform.localPosition.y - m_nHeadLen);
                    break;
                }
        }

        CurValue = m_nValue;
    }

	// Use this for initialization
	void Start () 
    {
        Init();
	}
	#endregion
}
