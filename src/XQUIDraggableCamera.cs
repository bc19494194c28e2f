using UnityEngine;

/// <summary>
/// A camera that the XQUIDragItem widgets scroll: while pressed, a drag moves the camera against
/// the drag (by scale), and a wheel scroll moves it along y. The list that owns it sets the item
/// the camera aligns to (null for none).
/// </summary>
[AddComponentMenu("NGUI/BrideNor/XQDraggable Camera")]
public class XQUIDraggableCamera : IgnoreTimeScale
{
    public Vector2 scale = Vector2.one;
    public float scrollWheelFactor = 0f;

    private bool m_bPressed = false;
    private GameObject m_CurAlignItem = null;

    public void SetCurAlignItem(GameObject item)
    {
        m_CurAlignItem = item;
    }

    public void Press(bool isPressed)
    {
        m_bPressed = isPressed;
    }

    public void Drag(Vector2 delta)
    {
        if (m_bPressed)
        {
            Vector3 pos = transform.localPosition;
            pos.x -= delta.x * scale.x;
            pos.y -= delta.y * scale.y;
            transform.localPosition = pos;
        }
    }

    public void Scroll(float delta)
    {
        if (scrollWheelFactor != 0f)
        {
            Vector3 pos = transform.localPosition;
            pos.y -= delta * scrollWheelFactor;
            transform.localPosition = pos;
        }
    }
}
