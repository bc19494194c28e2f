using UnityEngine;

/// <summary>
/// What moves a character: the direction to walk and to face, set by the controller each frame,
/// and the moves that run by themselves (to a point, after a target).
/// </summary>
public abstract class MovementMotor : MonoBehaviour
{
    public delegate void OnFinished();

    [HideInInspector]
    public Vector3 movementDirection;

    [HideInInspector]
    public Vector3 facingDirection;

    /// <summary>
    /// Called once when an automatic move reaches its target.
    /// </summary>
    protected OnFinished onFinished;

    public abstract bool IsMoving { get; }

    public abstract void AutoMove(Vector3 target, float dis, OnFinished finish);

    public abstract void StopAutoMove();

    public abstract void SetFollowTarget(Transform target, float moveDis, float stopDis, OnFinished finish);

    public void SetFollowTarget(Transform target, float moveDis, float stopDis)
    {
        SetFollowTarget(target, moveDis, stopDis, null);
    }

    public abstract void ChangeMoveSpeed(float speed);
}
