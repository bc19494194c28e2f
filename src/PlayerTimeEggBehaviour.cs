/*
 * Interaction settings for the time-egg spot: it gives the move-to point, the UI type and
 * animation names chosen by gender, relationship and action stage. Husband/wife or lover pairs get
 * the couple animations; any other relationship gets the normal ones. The stage overloads pick
 * ready, create-egg or open-egg animations.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class PlayerTimeEggBehaviour : BehaviourOperation {
	
	[SerializeField]
	private Transform 	m_Trans;
    [SerializeField]
    private string  m_BoySingleAniName;
	[SerializeField]
	private string  m_GirlSingleAniName;
	[SerializeField]
	private string  m_BoyNormalAniName;
	[SerializeField]
	private string  m_GirlNormalAniName;
	[SerializeField]
	private string  m_BoyCoupleAniName;
	[SerializeField]
	private string  m_GirlCoupleAniName;

    [SerializeField]
    private string m_BoyCreateEggNormalAniName;
    [SerializeField]
    private string m_GirlCreateEggNormalAniName;
    [SerializeField]
    private string m_BoyCreateEggCoupleAniName;
    [SerializeField]
    private string m_GirlCreateEggCoupleAniName;
    [SerializeField]
    private string m_BoyOpenEggNormalAniName;
    [SerializeField]
    private string m_GirlOpenEggNormalAniName;
    [SerializeField]
    private string m_BoyOpenEggCoupleAniName;
    [SerializeField]
    private string m_GirlOpenEggCoupleAniName;


    public override BehaviourID BehaviourID
    {
        get {
            return BehaviourID.PlayerTimeEgg;
        }
    }

    public override BehaviourUIType BehaviourUIType
    {
        get
        {
            return BehaviourUIType.OnDeviceUI;
        }
    }

    /// <summary>
    /// The player is moved to this transform.
    /// </summary>
    public override Transform GetPlayerMoveToTrans()
    {
        return m_Trans;
    }

    /// <summary>
    /// Solo use plays the single-player animation names.
    /// </summary>
    public override string GetBoyAnimation()
    {
        return m_BoySingleAniName;
    }

    public override string GetGirlAnimation()
    {
        return m_GirlSingleAniName;
    }

    /// <summary>
    /// Only husband/wife and lover relations use the couple name; every other value falls back to
    /// the normal name.
    /// </summary>
    public override string GetBoyCoupleAnimation(byte relationType)
    {
        if(relationType == (byte)PlayerRelationType.RelationWifeHusband 
            || relationType == (byte)PlayerRelationType.RelationLover)
        {
            return m_BoyCoupleAniName;
        }

        return m_BoyNormalAniName;
    }

    public override string GetGirlCoupleAnimation(byte relationType)
    {
        if (relationType == (byte)PlayerRelationType.RelationWifeHusband
            || relationType == (byte)PlayerRelationType.RelationLover)
        {
            return m_GirlCoupleAniName;
        }

        return m_GirlNormalAniName;
    }

    public override string GetBoyCoupleAnimation(byte relationType, byte actionState)
    {
        // Ready returns the same names as the overload without a stage.
        if(actionState == (byte)OsuPlayAniState.Ready)
        {
            if (relationType == (byte)PlayerRelationType.RelationWifeHusband
                || relationType == (byte)PlayerRelationType.RelationLover)
            {
                return m_BoyCoupleAniName;
            }

            return m_BoyNormalAniName;
        }else if(actionState == (byte)OsuPlayAniState.Exe)
        {
            if (relationType == (byte)PlayerRelationType.RelationWifeHusband
                || relationType == (byte)PlayerRelationType.RelationLover)
            {
                return m_BoyCreateEggCoupleAniName;
            }

            return m_BoyCreateEggNormalAniName;
        }
        else
        {
            // Any stage other than Ready or Exe plays the open-egg animations.
            if (relationType == (byte)PlayerRelationType.RelationWifeHusband
                || relationType == (byte)PlayerRelationType.RelationLover)
            {
                return m_BoyOpenEggCoupleAniName;
            }

            return m_BoyOpenEggNormalAniName;
        }
    }

    /// <summary>
    /// Same choice as the boy overload, using the girl animation names.
    /// </summary>
    public override string GetGirlCoupleAnimation(byte relationType, byte actionState)
    {
        if (actionState == (byte)OsuPlayAniState.Ready)
        {
            if (relationType == (byte)PlayerRelationType.RelationWifeHusband
                || relationType == (byte)PlayerRelationType.RelationLover)
            {
                return m_GirlCoupleAniName;
            }

            return m_GirlNormalAniName;
        }else if(actionState == (byte)OsuPlayAniState.Exe)
        {
            if (relationType == (byte)PlayerRelationType.RelationWifeHusband
                || relationType == (byte)PlayerRelationType.RelationLover)
            {
                return m_GirlCreateEggCoupleAniName;
            }

            return m_GirlCreateEggNormalAniName;

        }
        else
        {
            if (relationType == (byte)PlayerRelationType.RelationWifeHusband
                || relationType == (byte)PlayerRelationType.RelationLover)
            {
                return m_GirlOpenEggCoupleAniName;
            }

            return m_GirlOpenEggNormalAniName;
        }
    }

    /// <summary>
    /// Adds nothing to the base effect.
    /// </summary>
    public override ParticleSystem GetShowLoveEffect()
    {

        return base.GetShowLoveEffect();
    }
}
