using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// Simplest interaction point: a move-to transform plus one single-player animation for each
/// gender, shown with the one-shot animation UI. Requests for paired animations get empty strings
/// from the base class.
/// </summary>
public class PlayerOneShotAnimationBehaviour : BehaviourOperation
{
    [SerializeField]
    private Transform m_Trans;
    [SerializeField]
    private string m_BoySingleAniName;
    [SerializeField]
    private string m_GirlSingleAniName;

    public override BehaviourID BehaviourID
    {
        get { return BehaviourID.PlayerOneShotAnimation; }
    }

    public override BehaviourUIType BehaviourUIType
    {
        get { return BehaviourUIType.OneShotAniUI; }
    }

    public override Transform GetPlayerMoveToTrans()
    {
        return m_Trans;
    }

    public override string GetBoyAnimation()
    {
        return m_BoySingleAniName;
    }

    public override string GetGirlAnimation()
    {
        return m_GirlSingleAniName;
    }
}
