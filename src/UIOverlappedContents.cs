/*
 * Forwards NGUI press and drag events on this object to a UIOverlappedGrid. If none is assigned,
 * Start looks for one among the parents, and Grid can replace it.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIOverlappedContents : MonoBehaviour
{
    [SerializeField]
    private UIOverlappedGrid m_OverlappedGrid;

    void Start()
    {
        if (m_OverlappedGrid == null)
            m_OverlappedGrid = NGUITools.FindInParents<UIOverlappedGrid>(gameObject);
    }

    void OnPress(bool pressed)
    {
        // Ignored while this component is disabled or this object's own active flag is off.
        if (enabled && gameObject.activeSelf && m_OverlappedGrid != null)
            m_OverlappedGrid.Press(pressed);
    }

    void OnDrag(Vector2 delta)
    {
        // Passes the drag delta through unchanged.
        if (enabled && gameObject.activeSelf && m_OverlappedGrid != null)
            m_OverlappedGrid.Drag(delta);
    }

    public UIOverlappedGrid Grid
    {
        set
        {
            m_OverlappedGrid = value;
        }
    }
}
