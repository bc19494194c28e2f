/*
 * Base Unity component that gives every interaction behaviour do-nothing defaults: no ID or UI
 * type, no move-to point, empty animation names and no particle effects. Subclasses override only
 * what they provide, and callers can treat any behaviour through these members alike.
 */
using System;
using UnityEngine;
using PrideLor.Client.Common;

public class BehaviourOperation : MonoBehaviour, IBehaviourOperation
{
    public virtual BehaviourID BehaviourID
    {
        get { return BehaviourID.None; }
    }

    public virtual BehaviourUIType BehaviourUIType
    {
        get { return BehaviourUIType.None; }
    }

    public virtual Transform GetPlayerMoveToTrans()
    {
        return null;
    }

    public virtual String GetBoyAnimation()
    {
        return String.Empty;
    }

    public virtual String GetGirlAnimation()
    {
        return String.Empty;
    }

    public virtual String GetBoyCoupleAnimation(byte relationType)
    {
        return String.Empty;
    }

    public virtual String GetGirlCoupleAnimation(byte relationType)
    {
        return String.Empty;
    }

    /// <summary>
    /// The actionState argument is ignored here, and the call goes to the one-argument overload. A
    /// subclass that overrides only that overload therefore answers this one too.
    /// </summary>
    public virtual String GetBoyCoupleAnimation(byte relationType, byte actionState)
    {
        return GetBoyCoupleAnimation(relationType);
    }

    public virtual String GetGirlCoupleAnimation(byte relationType, byte actionState)
    {
        return GetGirlCoupleAnimation(relationType);
    }

    public virtual ParticleSystem GetExpressLoveEffect()
    {
        return null;
    }

    public virtual ParticleSystem GetShowLoveEffect()
    {
        return null;
    }
}
