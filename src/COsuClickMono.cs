/*
 * Handles a click operator that ends on its first press, scored by the base rank calculation;
 * presses after the end are ignored.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class COsuClickMono : COsuOpBaseMono
{
    public override void ReInitOsuOp(bool bCrazy, float foffset)
    {
        base.ReInitOsuOp(bCrazy, foffset);
    }

    void OnPress(bool isPressed)
    {
        if (!IsEnd)
        {
            OnEnd(CalutRank());
        }
    }

    public override void OnEnd(BeatResultRank nRank)
    {
        base.OnEnd(nRank);
    }
}
