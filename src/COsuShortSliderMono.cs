/*
 * Handles a short slide note: the player presses and then drags in a required direction. OnPress
 * stores the start point. Each OnDrag turns the offset from that point into a direction and ends
 * the note with the computed rank once the direction matches. OnFialed turns the object on and
 * ends the note as a Miss.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class COsuShortSliderMono : COsuOpBaseMono
{
    /// <summary>
    /// ѹλ
    /// </summary>
    Vector2 m_PressPosition;

    public GameObject ArrownObj;

    /// <summary>
    /// init
    /// </summary>
    /// <param name="bCrazy"></param>
    /// <param name="foffset"></param>
    public override void ReInitOsuOp(bool bCrazy, float foffset)
    {
        base.ReInitOsuOp(bCrazy, foffset);
    }

    void OnFialed()
    {
        if (!IsEnd)
        {
            //дȡط
            //ʧЧķ
            this.gameObject.SetActive(true);
            // This handler ends the note as a failure, a Miss.
            OnEnd(BeatResultRank.Miss);
        }
    }

    //ǰijʱ
    void OnPress(bool isPressed)
    {
        // This start point is the origin for every later drag check.
        if (!IsEnd)
        {
            //¼λ
            m_PressPosition = UICamera.currentTouch.pos;
        }
    }
    //ק,ֻhackʵֶ麯
    public void OnDrag()
    {
        // A drag in the wrong direction leaves the note open, so later drag events can still
        // succeed.
        if (!IsEnd)
        {
            //㻬
            OUS_DIRECTION nDir = COsuStageInfo.CalDirection(m_PressPosition, UICamera.currentTouch.pos, false);

            // This assumes the attached operator is a COsuOperatorShortSlide, which supplies the
            // required direction.
            COsuOperatorShortSlide op = (COsuOperatorShortSlide)Operator;
            if (IsSuc(nDir,op.Direction))
            {
                OnEnd(CalutRank());
            }
        }
    }

    /// <summary>
    /// α0ɼ10
    /// </summary>
    /// <param name="nRank"></param>
    public override void OnEnd(BeatResultRank nRank)
    {
        base.OnEnd(nRank);
    }

    private bool IsSuc(OUS_DIRECTION nDir, OUS_DIRECTION nDesDir)
    {
        // The drag passes when it matches the target or one of its two neighbours. For UP and
        // LEFTUP the neighbours are listed by name instead of found by value arithmetic.
        if (nDesDir == OUS_DIRECTION.eOUS_DIRECTION_UP)
        {
            //˿ͨ
            if (nDir == OUS_DIRECTION.eOUS_DIRECTION_UP || nDir == OUS_DIRECTION.eOUS_DIRECTION_RIGHTUP || nDir == OUS_DIRECTION.eOUS_DIRECTION_LEFTUP)
            {
                return true;
            }
        }
        else if (nDesDir == OUS_DIRECTION.eOUS_DIRECTION_LEFTUP)
        {
            if (nDir == OUS_DIRECTION.eOUS_DIRECTION_UP || nDir == OUS_DIRECTION.eOUS_DIRECTION_LEFTUP || nDir == OUS_DIRECTION.eOUS_DIRECTION_LEFT)
            {
                return true;
            }
        }
        else
        {
            // This treats the directions whose enum values are one above and one below the target
            // as its neighbours.
            if (nDir == nDesDir || (nDir == (nDesDir - 1)) || (nDir == (nDesDir + 1)))
            {
                return true;
            }
        } 

        return false;
    }

}
