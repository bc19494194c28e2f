using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// This Mono is shared by 4 types of clicks
/// </summary>
public class CSuperOsuClickMono : CSuperOsuOpBaseMono
{
    [SerializeField] private CSuperOsuEffectBase[] m_OsuPerfectEffectArray;

    /// <summary>
    /// 设置是否为魔王
    /// </summary>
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

    /// <summary>
    /// turn off the button and 
    /// 1. if the nRank is Miss,show the Fail effect
    /// 2. else the nRank is one of the other ranks,show the effect according to the rank
    /// </summary>
    public override void OnEnd(BeatResultRank nRank)
    {
        base.OnEnd(nRank);       
    }

    /// <summary>
    /// if no get by the effect array index,return GetEffectByRank in base
    /// </summary>
    protected override CSuperOsuEffectBase[] GetEffectByRank(BeatResultRank rank)
    {
        // Perfect always uses this array, even when it is empty or unassigned.
        if (rank == BeatResultRank.Perfect)
        {
        return m_OsuPerfectEffectArray;
        }

        //else,get the base array
        return base.GetEffectByRank(rank);
    }
}
