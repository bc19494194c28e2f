/*
 * Drives a Rigidbody character each physics step toward a target horizontal velocity and turns it
 * about the vertical axis toward a facing or movement direction. The direction comes from one of
 * three sources, checked in this order. First is an auto-move target set by AutoMove, which Update
 * turns into a unit direction and ends once within the stop distance. Next is a followed Transform
 * whose pose is copied outright, and last is the inherited movementDirection. FixedUpdate then
 * applies an acceleration proportional to the velocity error and sets angular velocity from the
 * signed yaw error.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]


public class PlayerMovementMotor : MovementMotor
{
    /// <summary>
    /// Acts as the floor for ChangeMoveSpeed: Awake stores this starting value, and later calls can
    /// raise the speed but not lower it below that value.
    /// </summary>
    public float m_WalkingSpeed = 1.5f;
    public float m_WalkingSnappyness = 50f;
    public float m_TurningSmoothing = 0.25f;

    private Vector3 m_DeltaVelocity = Vector3.zero;
    public bool m_AutoMove;
    private Vector3 m_TargetPos = Vector3.zero;
    private float m_Distance;
    private Vector3 m_AutoMoveDir = Vector3.zero;

    private bool m_bFollowTarget;

    private Transform m_TransTarget;

    private float m_fOrgMoveSpeed;

    public override bool IsMoving
    {
        get
        {
            // Reports the velocity error left by the last FixedUpdate, not the speed itself; the
            // squared threshold 0.0001 means an error above 0.01 units per second, and with
            // gravity on only the horizontal error counts.
            return m_DeltaVelocity.sqrMagnitude > 0.0001f;
        }
    }

    private void Awake()
    {
        mTrans = transform;
        // Turns off collisions between objects on layer 0 for the whole physics scene, not only
        // for this body.
        Physics.IgnoreLayerCollision(0, 0);

        m_fOrgMoveSpeed = m_WalkingSpeed;
    }

    Transform mTrans;
    Vector3 mTempPos = Vector3.zero;
    Vector3 mTempMoveDir = Vector3.zero;
    Vector3 mTempFaceDir = Vector3.zero;

    private void Update()
    {
        // 自动跑动
        if (m_AutoMove)
        {
            mTempPos = m_TargetPos;
            // Flattens the target to the character's height so both the direction and the distance
            // check are horizontal only.
            mTempPos.y = mTrans.position.y;
            m_AutoMoveDir = mTempPos - mTrans.position;
            float dis = m_AutoMoveDir.magnitude;
            // Example: a target 5 units away with m_Distance 0.5 gives a unit direction; once
            // within 0.5, auto-move ends and the callback fires once, because m_AutoMove is
            // cleared before it runs.
            if (dis > m_Distance)
            {
                m_AutoMoveDir = (m_AutoMoveDir / dis);
            }
            else
            {
                m_AutoMove = false;
                m_AutoMoveDir = Vector3.zero;
                if (onFinished != null)
                {
                    onFinished();
                }
            }
        }
    }

    private void FixedUpdate()
    {
        mTempMoveDir = Vector3.zero;
        if (m_AutoMove)
        {
            mTempMoveDir = m_AutoMoveDir;
            movementDirection = m_AutoMoveDir;
        }
        else if (m_bFollowTarget)
        {
            // In follow mode mTempMoveDir stays zero, so the force below brakes any horizontal
            // velocity while the pose is copied.
            mTrans.position = m_TransTarget.position;
            mTrans.rotation = m_TransTarget.rotation;
        }
        else
        {
            mTempMoveDir = movementDirection;
        }

        // Example: speed 1.5, direction +x, current velocity zero gives an error of 1.5; times
        // snappiness 50 that is an acceleration of 75, which closes the gap in one 0.02 s step.
        m_DeltaVelocity = (mTempMoveDir * m_WalkingSpeed) - rigidbody.velocity;
        if (rigidbody.useGravity)
        {
            m_DeltaVelocity.y = 0f; // Don't touch vertical velocity since gravity applies
        }

        // Apply a force that attempts to reach our target velocity
        rigidbody.AddForce(m_DeltaVelocity * m_WalkingSnappyness, ForceMode.Acceleration);

        mTempFaceDir = facingDirection;
        if (mTempFaceDir == Vector3.zero)
        {
            // Without an explicit facing direction the character turns toward where it moves; with
            // neither, rotation is stopped below.
            mTempFaceDir = mTempMoveDir;
        }

        // Rotate the character for movement direction
        if (mTempFaceDir == Vector3.zero)
        {
            rigidbody.angularVelocity = Vector3.zero;
        }
        else
        {
            float xzAngle = AngleAroundAxis(mTrans.forward, mTempFaceDir, Vector3.up);
            // Angular velocity scales with the remaining yaw error, so turning slows as the
            // character lines up; forward +z and facing +x give +90, times 0.25 gives 22.5.
            rigidbody.angularVelocity = (Vector3.up * xzAngle * m_TurningSmoothing);
        }
    }

    float AngleAroundAxis(Vector3 dirA, Vector3 dirB, Vector3 axis)
    {
        // Project A and B onto the plane orthogonal target axis
        dirA = dirA - Vector3.Project(dirA, axis);
        dirB = dirB - Vector3.Project(dirB, axis);

        // Find (positive) angle between A and B
        float angle = Vector3.Angle(dirA, dirB);

        // Return angle multiplied with 1 or -1
        return angle * (Vector3.Dot(axis, Vector3.Cross(dirA, dirB)) < 0 ? -1 : 1);
    }

    public override void AutoMove(Vector3 target, float dis, OnFinished finish)
    {
        m_AutoMove = true;
        m_TargetPos = target;
        m_Distance = dis;
        // Replaces any earlier callback; Update invokes it once the character is within dis of the
        // target.
        onFinished = finish;
    }

    public override void StopAutoMove()
    {
        m_AutoMove = false;
        m_TargetPos = Vector3.zero;
        m_Distance = 0f;
        onFinished = null;
    }

    /// <summary>
    /// A non-null target puts FixedUpdate into follow mode, though an active auto-move still takes
    /// precedence; null leaves follow mode.
    /// </summary>
    public override void SetFollowTarget(Transform target, float moveDis, float stopDis, OnFinished finish)
    {
        if (target != null)
        {
            m_bFollowTarget = true;
            m_TransTarget = target;
        }
        else
        {
            m_bFollowTarget = false;
            m_TransTarget = null;
        }
    }

    //设置角色移动速度
    public override void ChangeMoveSpeed(float speed)
    {
        m_WalkingSpeed = speed;
        // Example with a starting speed of 1.5: ChangeMoveSpeed(1.0) leaves 1.5, while
        // ChangeMoveSpeed(3) sets 3.
        if (m_WalkingSpeed <= m_fOrgMoveSpeed)
        {
            m_WalkingSpeed = m_fOrgMoveSpeed;
        }
    }
}
