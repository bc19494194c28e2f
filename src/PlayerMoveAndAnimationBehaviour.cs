using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// Interaction point where the player walks to a set transform and plays an animation; it reports
/// PlayerMoveAndAnimation with the on-device UI. It has the same animation fields and relation-type
/// choice as the express-love behaviour but no particle effects. Its effect getters return the base
/// class's null.
/// </summary>
public class PlayerMoveAndAnimationBehaviour : BehaviourOperation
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

    public override BehaviourID BehaviourID
    {
        get { return BehaviourID.PlayerMoveAndAnimation; }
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

    /// <summary>
    /// The values 1 and 2 give the couple animation. For example, 3 returns m_BoyNormalAniName.
    /// </summary>
    public override string GetBoyCoupleAnimation(byte relationType)
    {
        if (relationType == 2 || relationType == 1)
        {
            return m_BoyCoupleAniName;
        }

        return m_BoyNormalAniName;
    }

    public override string GetGirlCoupleAnimation(byte relationType)
    {
        if (relationType == 2 || relationType == 1)
        {
            return m_GirlCoupleAniName;
        }

        return m_GirlNormalAniName;
    }
}
