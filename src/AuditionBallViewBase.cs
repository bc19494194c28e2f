/*
 * Abstract view contract driven by a ball: normal, beat, effect and reset states.
 */
using UnityEngine;

public abstract class AuditionBallViewBase : MonoBehaviour
{
    public abstract void OnNormalState();
    public abstract void OnBeatState();
    public abstract void OnShowEffect();
    public abstract void OnResetView();
}
