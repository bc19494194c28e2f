/*
 * Rotates m_TargetTran around Y by horizontal drag, then lets it coast after release. OnDrag turns
 * the object directly. OnPress(true) resets the drag state, and OnPress(false) starts an
 * auto-rotation when the last drag delta exceeds mNeedForceSpeed, taking its total angle from
 * CalcAngleY. Update then spends that angle in 0.02 s steps and slows linearly as the angle runs
 * out. Every rotation broadcasts Room_Player_Position_Change with false.
 */
using UnityEngine;
using PrideLor.Client.Common.Messengers;

public class Room_Modify_Test : MonoBehaviour {

    [SerializeField]
    private Transform m_TargetTran;

    private enum Direction
    {
        None,
        Left,
        Right,
    }

    private Direction mDirection = Direction.None;

    //滑动速度系数，越大旋转速度越大
    private float mSpeed = 0.25f;
    //当手拖动状态停下时，转到此角度
    private Vector3 mTargetRot = Vector3.zero;
    //拖动速度
    private float mDragSpeed;
    //是否处于自动旋转中
    private bool mInAutoRotate = false;
    private float mAngleY;
    private float mTotalAngle;
    private float mTempRotateSpeed; 
    //抬起手后，达到这一速度后，会触发自动转动
    private float mNeedForceSpeed = 2;
    //加速度系数，越大结束转动越慢
    private float mAutoRotateModulus = 40;
    private float CalcTime;
    // 时间间隔
    private float FixedTime = 0.02f;
    protected void Awake()
    {
        // Seeds the target rotation from the current angles so the first drag continues from
        // there.
        this.mTargetRot = this.m_TargetTran.eulerAngles;
        this.CalcTime = 0;
    }

    /// <summary>
    /// 拖动时实现RootTransform的左右旋转
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        float deltaX = delta.x;
        mDragSpeed = deltaX;

        Direction currentDirection = GetDirection(delta.x);
        // A reversal rebases on the current angles and zeroes the stored speed, so a release on
        // the frame of a reversal starts no coast.
        if (currentDirection != mDirection)
        {
            mTargetRot = m_TargetTran.eulerAngles;
            mDragSpeed = 0;
        }

        mDirection = currentDirection;

        // Scaled to an 800-pixel-wide reference. With delta 10 on a 1600-wide screen, Y drops by
        // 10 × 0.25 × 0.5 = 1.25 degrees; a positive delta turns Y negative.
        mTargetRot.y -= deltaX * mSpeed * (800.0f/Screen.width);
      
        m_TargetTran.rotation = Quaternion.Euler(mTargetRot);
        Messenger<bool>.Broadcast("Room_Player_Position_Change",false);
    }

    /// <summary>
    /// 抬起手后判断是否实现自动旋转，及自动旋转的终止角度
    /// </summary>
    void OnPress(bool pressed)
    {
        if (pressed)
        {
            mDirection = Direction.None;
            mDragSpeed = 0;
            mTargetRot = m_TargetTran.eulerAngles;
            mAngleY = 0;
            mTotalAngle = 0;
            mInAutoRotate = false;
        }
        else
        {
            // Needs a last delta above 2 in magnitude. The angle is clamped to ±1000 degrees and
            // the speed is kept as a magnitude, with the sign carried by mAngleY.
            if (Mathf.Abs(mDragSpeed) > mNeedForceSpeed)
            {
                mInAutoRotate = true;
                mAngleY = CalcAngleY(mDragSpeed, mSpeed, mAutoRotateModulus);
                if (mAngleY > 1000)
                {
                    mAngleY = 1000;
                }
                else if (mAngleY < -1000)
                {
                    mAngleY = -1000;
                }
                mTotalAngle = mAngleY;
                mDragSpeed = Mathf.Abs(mDragSpeed);
                CalcTime = 0;
            }
        }
    }
    /// <summary>
    /// 此公式可以控制惯性滑动后旋转终止角度
    /// </summary>
    float CalcAngleY(float delta, float speed, float autoRotateModulus)
    {
        // Example on an 800-wide screen with delta 10, speed 0.25 and modulus 40: −10 × 0.25 × 40
        // + 0.25 × 10 = −100 + 2.5 = −97.5.
        delta *= 800.0f / Screen.width;
        return delta * (-1) * speed * autoRotateModulus + speed * Mathf.Abs(delta * (-1));
    }

    private Direction GetDirection(float x)
    {
        if (x > 0)
        {
            return Direction.Right;
        }
        else
        {
            return Direction.Left;
        }
    }

    protected void Update()
    {
        if (mInAutoRotate)
        {
            CalcTime += Time.deltaTime;
            // Steps run at most once per 0.02 s, and any time past the step is dropped when
            // CalcTime resets.
            if (CalcTime >= FixedTime)
            {
                CalcTime = 0;
                this.mTargetRot = m_TargetTran.localEulerAngles;
                float progerss = GetProgress();
                // Speed falls linearly from the release speed to zero as the remaining angle
                // shrinks. Each step removes speed × 0.25 from mAngleY and turns the object by the
                // same amount.
                mTempRotateSpeed = Mathf.Lerp(mDragSpeed, 0, progerss);
                mTempRotateSpeed *= mSpeed;
                // Left swipes store a positive angle and Right swipes a negative one. Each branch
                // counts mAngleY toward zero and sets it to zero on the step after it passes zero.
                if (mDirection == Direction.Left)
                {
                    if (mAngleY > 0)
                    {
                        mAngleY -= mTempRotateSpeed;
                        mTargetRot.y += mTempRotateSpeed;
                    }
                    else
                    {
                        mAngleY = 0;
                    }

                }
                else
                {
                    if (mAngleY < 0)
                    {
                        mAngleY += mTempRotateSpeed;
                        mTargetRot.y -= mTempRotateSpeed;
                    }
                    else
                    {
                        mAngleY = 0;
                    }
                }

                m_TargetTran.localEulerAngles = this.mTargetRot;
                Messenger<bool>.Broadcast("Room_Player_Position_Change", false);
            }
        }

        // Ends the coast once the remaining angle reaches zero. This check runs every frame, also
        // while not auto-rotating.
        if (Mathf.Approximately(mAngleY, 0))
        {
            mInAutoRotate = false;
        }

    }

    /// <summary>
    /// 计算自动停在的位置的速度比例
    /// </summary>
    float GetProgress()
    {
        // Progress is 0 at release and nears 1 as mAngleY approaches zero; for example, 25 of 100
        // degrees left gives 0.75.
        return 1 - Mathf.Abs(mAngleY) / Mathf.Abs(mTotalAngle);
    }
}
