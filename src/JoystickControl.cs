/*
 * Turns a touch into a joystick reading: while it is pressed or dragged, the offset of the latest
 * touch from a dock point becomes Position, and a foreground knob follows the touch inside a
 * circle. Release, disable, start and destroy set Position to zero and snap the knob back. Awake
 * publishes the instance through a static accessor.
 */
using UnityEngine;

public class JoystickControl : MonoBehaviour
{
    [SerializeField]
    private Camera m_CameraUI;
    [SerializeField]
    private Transform m_DotDockTran;
    [SerializeField]
    private Transform m_BackgroundTran;
    [SerializeField]
    private Transform m_ForgroundTran;

    private static JoystickControl m_Instance = null;
    public static JoystickControl Singletion { get { return m_Instance; } }

    private Vector2 mPosition = Vector2.zero;
    public Vector2 Position { get { return mPosition; } }

    public delegate void OnMoved();
    public OnMoved onMoved;
    private void Awake()
    {
        m_Instance = this;
    }
    private void OnDestroy()
    {
        ResetJoystick();
        m_Instance = null;
    }
    void Start()
    {
        ResetJoystick();
    }

    private void OnDisable()
    {
        ResetJoystick();
    }

    void OnDrag(Vector2 delta)
    {
        SetJoystick();
    }

    void OnPress(bool bPressed)
    {
        // Press callbacks run before Position is updated, so on a new press they read the value
        // left by the last reset.
        if (bPressed)
        {
            if (onMoved != null)
            {
                onMoved();
            }
            SetJoystick();
        }
        else
        {
            ResetJoystick();
        }
    }

    private void ResetJoystick()
    {
        mPosition = Vector2.zero;
        m_ForgroundTran.position = m_DotDockTran.position;
    }

    private void SetJoystick()
    {
        Vector2 lastTouchPoint = UICamera.lastTouchPosition;
        Vector2 dotDockPoint = m_CameraUI.WorldToScreenPoint(m_DotDockTran.position);
        ChangePosition(lastTouchPoint, dotDockPoint);
        FollowForground(lastTouchPoint, dotDockPoint);
    }

    private void ChangePosition(Vector2 lastTouch, Vector2 dot)
    {
        // The offset is in screen pixels and is scaled to unit length once it exceeds 1. For
        // example, a touch 30 right and 40 up of the dock gives (30, 40), length 50, so Position
        // becomes (0.6, 0.8).
        mPosition = lastTouch - dot;
        float length = mPosition.magnitude;
        if (length > 1)
        {
            mPosition = mPosition / length;
        }
    }

    private void FollowForground(Vector2 lastTouch, Vector2 dot)
    {
        Vector2 tran = lastTouch;
        // The knob radius in pixels is half the screen x distance between the knob and the same
        // point shifted by background scale minus foreground scale.
        Vector2 localPosition = m_ForgroundTran.localPosition + m_BackgroundTran.localScale - m_ForgroundTran.localScale;
        Vector2 worldPosition = m_ForgroundTran.parent.TransformPoint(localPosition);
        Vector3 curentPosition = m_CameraUI.WorldToScreenPoint(m_ForgroundTran.position);
        Vector3 toPosition = m_CameraUI.WorldToScreenPoint(worldPosition);
        Vector2 disUiPosition = toPosition - curentPosition;

        /*The half width of two UI*/
        float uiHalfDramptWidth = disUiPosition.x / 2;

        Vector2 position = lastTouch - dot;
        float position_length = position.magnitude;
        // A touch at or beyond the radius is pulled onto the circle around the dock, while closer
        // touches are used as is. For example, radius 50 and offset (100, 0) put the knob at dock
        // plus (50, 0).
        if (position_length >= uiHalfDramptWidth)
        {
            tran = position * uiHalfDramptWidth / position_length + dot;
        }
        tran = m_CameraUI.ScreenToWorldPoint(tran);
        Vector3 ui_center = m_ForgroundTran.position;
        ui_center.x = tran.x;
        ui_center.y = tran.y;
        m_ForgroundTran.position = ui_center;
    }

    public void AddMoveCallBack(OnMoved moved)
    {
        onMoved += moved;
    }

    public void CancelMoveCallBack(OnMoved moved)
    {
        onMoved -= moved;
    }

}
