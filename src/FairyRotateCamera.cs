/*
 * Rotates m_TransRound from touch drags. Vertical drags tilt it, and on release an iTween
 * animation springs it either to top view at zero rotation or to the last tilted heading.
 * Horizontal drags turn it around y only outside top view, and it keeps coasting after release.
 * Each drag locks to the first axis it moves along, and every press and release clears that lock.
 * GetVerticalProgress reports the tilt as a fraction.
 */
using UnityEngine;

public class FairyRotateCamera : MonoBehaviour
{
    #region Nested Types

    private enum MoveDirection : byte
    {
        None,
        Up,
        Right,
        Down,
        Left
    }

    #endregion Nested Types

    #region Fields

    [SerializeField]
    private Transform m_TransRound;

    /// <summary>
    /// Degrees per unit of drag delta: x for turning, y for tilting.
    /// </summary>
    [SerializeField]
    private Vector2 m_TouchScale = Vector3.zero;

    /// <summary>
    /// Its x is the pitch that GetVerticalProgress treats as 1, and it is the heading restored
    /// after returning to top view.
    /// </summary>
    [SerializeField]
    private Vector3 m_RotateDown = Vector3.zero;

    [SerializeField]
    private float m_DragOffsetMin;

    /// <summary>
    /// A drag counts as horizontal when |x| times this exceeds |y|, and as vertical when |x| times
    /// m_TanVertical is below |y|.
    /// </summary>
    [SerializeField]
    private float m_TanHorizontal;

    [SerializeField]
    private float m_TanVertical;

    [SerializeField]
    private float m_HorizontalSpeedRate;

    [SerializeField]
    private iTween.EaseType m_SpringType = iTween.EaseType.linear;

    [SerializeField]
    private iTween.EaseType m_TransitType = iTween.EaseType.linear;

    [SerializeField]
    private float m_ReturnOriTime;

    /// <summary>
    /// How far VerticalRotate lets pitch go past m_RotateDown.x downward, and past zero upward.
    /// </summary>
    [SerializeField]
    private float m_OffsetRotateX;

    /// <summary>
    /// Awake clamps this below 1, so each frame's multiplication always shrinks the coasting speed.
    /// </summary>
    [SerializeField]
    private float m_HorizontalResist;

    [SerializeField]
    private float m_HorizontalMixSpeed;

    /// <summary>
    /// An upward spring targets this rotation. Every horizontal turn updates it, and a downward
    /// spring resets it to m_RotateDown.
    /// </summary>
    private Vector3 m_LastHorizontalRotation = Vector3.zero;

    private float m_HorizontalSpeed = 0;

    private bool m_IsTopView = false;

    private bool m_HorizontalRelease = false;

    private bool m_IsVerticalMoving = false;

    private FairyRotateCamera.MoveDirection m_LastDirection = FairyRotateCamera.MoveDirection.None;

    #endregion Fields

    #region Properties

    public bool IsTopView
    {
        get
        {
            return m_IsTopView;
        }
    }

    public bool IsVerticalMoving
    {
        get
        {
            return m_IsVerticalMoving;
        }
    }
    
    #endregion Properties

    #region MonoBehaviour Callback

    private void Awake()
    {
        m_HorizontalResist = Mathf.Clamp(m_HorizontalResist, 0f, 0.999f);
        m_IsTopView = true;
        m_LastHorizontalRotation = m_RotateDown;
    }

    /// <summary>
    /// With resistance 0.9, a speed of 100 becomes 90, then 81, and so on, until it drops to
    /// m_HorizontalMixSpeed or below.
    /// </summary>
    private void Update()
    {
        if (m_HorizontalRelease && Mathf.Abs(m_HorizontalSpeed) > m_HorizontalMixSpeed)
        {
            m_HorizontalSpeed = m_HorizontalSpeed * m_HorizontalResist;
            HorizontalRotate(m_HorizontalSpeed * Time.deltaTime);
            
        }
    }

    #endregion MonoBehaviour Callback

    #region Callback

    /// <summary>
    /// Drags that GetDirection classes as None change nothing. Each horizontal step sets the
    /// coasting speed from the latest delta.
    /// </summary>
    private void OnDrag(Vector2 delta)
    {
        FairyRotateCamera.MoveDirection dir = GetDirection(delta);
        if (IsVetical(dir))
        {
            if (!IsHorizontal(m_LastDirection))
            {
                m_IsVerticalMoving = true;
                VerticalRotate(delta.y * m_TouchScale.y);
                m_LastDirection = dir;
            }
        }
        else if (IsHorizontal(dir))
        {
            if (!m_IsTopView)
            {
                if (!IsVetical(m_LastDirection))
                {
                    HorizontalRotate(delta.x * m_TouchScale.x);
                    m_HorizontalSpeed = delta.x * m_HorizontalSpeedRate;

                    m_LastDirection = dir;

                }
            }
        }
    }

    /// <summary>
    /// Pressing stops any running spring so the finger takes over, and it clears IsVerticalMoving
    /// here because that spring's completion callback will not reset it.
    /// </summary>
    private void OnPress(bool isPress)
    {
        if (!isPress)
        {
            m_HorizontalRelease = false;
            if (IsVetical(m_LastDirection))
            {
                VerticalSpring(m_LastDirection);
            }
            else if (IsHorizontal(m_LastDirection))
            {
                m_HorizontalRelease = true;
            }
        }
        else
        {
            iTween.Stop(m_TransRound.gameObject);
            m_IsVerticalMoving = false;
        }

        m_LastDirection = FairyRotateCamera.MoveDirection.None;
    }

    #endregion Callback

    #region Public Methods

    /// <summary>
    /// Unity reports pitch in 0 to 360, so only values between 0 and 180 count as downward tilt.
    /// With m_RotateDown.x 40, a pitch of 20 gives 0.5.
    /// </summary>
    public float GetVerticalProgress()
    {
        float progress = 0f;
        if (!m_IsTopView && m_TransRound != null)
        {
            Vector3 currentRotation = m_TransRound.rotation.eulerAngles;
            if (currentRotation.x > 0 && currentRotation.x < 180)
            {
                progress = currentRotation.x / m_RotateDown.x;
            }
            else
            {
                progress = 0f;
            }
        }

        return progress;
    }

    #endregion Public Methods

    #region Private Methods

    /// <summary>
    /// When the release keeps the current state, such as a down release already in top view, the
    /// spring ease replaces the transition ease.
    /// </summary>
    private void VerticalSpring(FairyRotateCamera.MoveDirection dir)
    {
        Vector3 targetRotation = Vector3.zero;
        iTween.EaseType type = m_TransitType;

        if (dir == FairyRotateCamera.MoveDirection.Down)
        {
            if (m_IsTopView)
            {
                type = m_SpringType;
            }
            
            m_IsTopView = true;
            m_LastHorizontalRotation = m_RotateDown;
        }        
        else if (dir ==  FairyRotateCamera.MoveDirection.Up)
        {
            if (!m_IsTopView)
            {
                type = m_SpringType;
            }

            m_IsTopView = false;
            targetRotation = m_LastHorizontalRotation;
        }

        // iTween calls OnFinishVeticalSpring on this object by name, so that method's name must
        // match this string.
        iTween.RotateTo(
           m_TransRound.gameObject,
           iTween.Hash("rotation", targetRotation,
               "time", m_ReturnOriTime,
               "easetype", type,
               "oncomplete", "OnFinishVeticalSpring",
               "oncompletetarget", gameObject));
    }

    private void OnFinishVeticalSpring()
    {
        m_IsVerticalMoving = false;
    }

    /// <summary>
    /// The pitch is checked before the step is applied, so one step can pass the limit. With
    /// m_RotateDown.x 40 and offset 10, positive steps stop past 50 and negative steps stop below
    /// 350.
    /// </summary>
    private void VerticalRotate(float degree)
    {
        Vector3 currentRotation = m_TransRound.rotation.eulerAngles;
        bool isOutRange = true;

        if (degree > 0)
        {
            if (currentRotation.x < 180 && currentRotation.x > m_RotateDown.x + m_OffsetRotateX)
            {
                isOutRange = false;
            }
        }
        else
        {
            if (currentRotation.x > 180 && currentRotation.x < 360 - m_OffsetRotateX)
            {
                isOutRange = false;
            }
        }

        if (isOutRange)
        {
            currentRotation.x += degree;
            m_TransRound.rotation = Quaternion.Euler(currentRotation);
        }
    }

    private void HorizontalRotate(float degree)
    {
        Vector3 currentRotation = m_TransRound.rotation.eulerAngles;
        currentRotation.y += degree;
        m_TransRound.rotation = Quaternion.Euler(currentRotation);
        m_LastHorizontalRotation = m_TransRound.rotation.eulerAngles;
    }

    private bool IsVetical(FairyRotateCamera.MoveDirection dir)
    {
        return dir == FairyRotateCamera.MoveDirection.Up || dir == FairyRotateCamera.MoveDirection.Down;
    }

    private bool IsHorizontal(FairyRotateCamera.MoveDirection dir)
    {
        return dir == FairyRotateCamera.MoveDirection.Left || dir == FairyRotateCamera.MoveDirection.Right;
    }

    /// <summary>
    /// The vertical test runs second and overrides the horizontal one. With tangents 0.5 and 2,
    /// (10, 4) gives Right, (2, 10) gives Up, and (5, 4) passes neither test and stays None.
    /// </summary>
    private FairyRotateCamera.MoveDirection GetDirection(Vector2 delta)
    {
        FairyRotateCamera.MoveDirection dir = FairyRotateCamera.MoveDirection.None;

        if (delta.magnitude > m_DragOffsetMin)
        {
            float absX = Mathf.Abs(delta.x);
            float absY = Mathf.Abs(delta.y);

            if (absX > 0 && (absX * m_TanHorizontal) > absY)
            {
                if (delta.x > 0)
                {
                    dir = FairyRotateCamera.MoveDirection.Right;
                }
                else
                {
                    dir = FairyRotateCamera.MoveDirection.Left;
                }
            }
            
            if(absY > 0 && (absX * m_TanVertical) < absY)
            {
                if (delta.y > 0)
                {
                    dir = FairyRotateCamera.MoveDirection.Up;
                }
                else
                {
                    dir = FairyRotateCamera.MoveDirection.Down;
                }
            }
        }

        return dir;
    }

    #endregion Private Methods
}
