/*
 * A slide note. A press stores the touch point; each drag compares the direction from that point
 * to the current touch with the operator's required direction. A close enough match ends the note
 * with the timing rank, and a slide that never matches times out as Miss in the base class. Each
 * reinit moves every effect to m_EffectTrans.
 */
using UnityEngine;

/// <summary>
/// 滑动节拍器
/// </summary>
public class CSuperOsuShortSliderMono : CSuperOsuOpBaseMono
{
    [SerializeField]
    private Transform                       m_EffectTrans;
    public GameObject ArrownObj;
    private Vector2                         m_PressPosition;

    /// <summary>
    /// bCrazy is passed to the base as its HasGuide flag.
    /// </summary>
    public override void ReInitOsuOp(bool bCrazy, float foffset)
    {
        base.ReInitOsuOp(bCrazy, foffset);

        for (int i = 0; i < m_OsuEffectArray.Length; i++)
        {
            m_OsuEffectArray[i].transform.position = m_EffectTrans.position;
        }
    }
    void OnPress(bool isPressed)
    {
        if (IsEnd)
        {
            return;
        }

        // Stored on both press and release, so drag direction starts from the last press or
        // release point.
        m_PressPosition = UICamera.currentTouch.pos;
    }
    public void OnDrag()
    {
        if (IsEnd)
        {
            return;
        }

        PrideLor.Client.Common.SUPEROSU_DIRECTION nDir = CSuperOsuStageInfo.CalDirection(m_PressPosition, UICamera.currentTouch.pos, false);
        // Operator must be a CSuperOsuOperatorShortSlide; any other type throws
        // InvalidCastException here.
        CSuperOsuOperatorShortSlide slide = (CSuperOsuOperatorShortSlide)Operator;

        // The first drag that matches ends the note; later drags stop at the IsEnd check.
        if (IsSuc(nDir, slide.Direction))
        {
            OnEnd(CalutRank());
        }
    }

    public override void OnEnd(PrideLor.Client.Common.BeatResultRank nRank)
    {
        base.OnEnd(nRank);
    }

    bool IsSuc(PrideLor.Client.Common.SUPEROSU_DIRECTION nDir, PrideLor.Client.Common.SUPEROSU_DIRECTION nDesDir)
    {
        // RIGHT and LEFTUP accept fixed sets of three directions. Any other target accepts itself
        // and the directions whose byte value is one below or above it; for example, target value
        // 4 accepts 3, 4 and 5.
        if (nDesDir == PrideLor.Client.Common.SUPEROSU_DIRECTION.RIGHT)
        {
            if (nDir == PrideLor.Client.Common.SUPEROSU_DIRECTION.RIGHT ||
            nDir == PrideLor.Client.Common.SUPEROSU_DIRECTION.RIGHTUP ||
            nDir == PrideLor.Client.Common.SUPEROSU_DIRECTION.LEFTUP)
            {
                return true;
            }
        }
        else if (nDesDir == PrideLor.Client.Common.SUPEROSU_DIRECTION.LEFTUP)
        {
            if (nDir == PrideLor.Client.Common.SUPEROSU_DIRECTION.RIGHT ||
            nDir == PrideLor.Client.Common.SUPEROSU_DIRECTION.LEFTUP ||
            nDir == PrideLor.Client.Common.SUPEROSU_DIRECTION.LEFT)
            {
                return true;
            }
        }
        else
        {
            if (nDir == nDesDir
            || nDir == (PrideLor.Client.Common.SUPEROSU_DIRECTION)((byte)nDesDir - 1)
            || nDir == (PrideLor.Client.Common.SUPEROSU_DIRECTION)((byte)nDesDir + 1))
            {
                return true;
            }
        }
        return false;
    }


}
