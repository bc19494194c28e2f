/*
 * Interaction point for expressing love at a device. Fields set in the editor give the spot the
 * player walks to, single and paired animation names for each gender, and two particle effects. It
 * reports itself as PlayerExpressLoveOnDevice with the on-device UI. The two-argument animation
 * overloads in the base class reach the relation-type overrides here.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class PlayerExpressLoveOnDeviceBehaviour : BehaviourOperation
{
    [SerializeField]
    private Transform m_Trans;
    [SerializeField]
    private string m_BoySingleAniName;
    [SerializeField]
    private string m_GirlSingleAniName;
    [SerializeField]
    private string m_BoyNormalAniName;
    [SerializeField]
    private string m_GirlNormalAniName;
    [SerializeField]
    private string m_BoyCoupleAniName;
    [SerializeField]
    private string m_GirlCoupleAniName;
    [SerializeField]
    private ParticleSystem m_ExpressLoveEffect;
    [SerializeField]
    private ParticleSystem m_ShowLoveEffect;

    public override BehaviourID BehaviourID
    {
        get { return BehaviourID.PlayerExpressLoveOnDevice; }
    }

    public override BehaviourUIType BehaviourUIType
    {
        get { return BehaviourUIType.OnDeviceUI; }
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

    public override string GetBoyCoupleAnimation(byte relationType)
    {
        // A relationType of 1 or 2 selects the couple animation. Any other value, for example 0 or
        // 3, falls back to the normal paired animation.
        if (relationType == 2 || relationType == 1)
        {
            return m_BoyCoupleAniName;
        }

        return m_BoyNormalAniName;
    }

    /// <summary>
    /// This uses the same relation-type rule as the boy version, so the two partners always get
    /// matching kinds of animation.
    /// </summary>
    public override string GetGirlCoupleAnimation(byte relationType)
    {
        if (relationType == 2 || relationType == 1)
        {
            return m_GirlCoupleAniName;
        }

        return m_GirlNormalAniName;
    }

    public override ParticleSystem GetExpressLoveEffect()
    {
        return m_ExpressLoveEffect;
    }

    public override ParticleSystem GetShowLoveEffect()
    {
        return m_ShowLoveEffect;
    }
}
