/*
 * Base ring with empty hooks; subclasses set timing, start and reset animation.
 */
using UnityEngine;

public class CSuperOsuRing : MonoBehaviour {

    public virtual void InitRingTime(float ringTime)
    {

    }
    public virtual void Play(float offset)
    {

    }
    public virtual void OnReset()
    {

    }
}
