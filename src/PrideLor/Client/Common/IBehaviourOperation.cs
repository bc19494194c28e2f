using System;
using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// What a scene device asks of the player who uses it (see BehaviourOperation).
    /// </summary>
    public interface IBehaviourOperation
    {
        BehaviourID BehaviourID { get; }
        BehaviourUIType BehaviourUIType { get; }
        Transform GetPlayerMoveToTrans();
        String GetBoyAnimation();
        String GetGirlAnimation();
        String GetBoyCoupleAnimation(byte relationType);
        String GetGirlCoupleAnimation(byte relationType);
        ParticleSystem GetExpressLoveEffect();
        ParticleSystem GetShowLoveEffect();
    }
}
