/*
 * Forwards NGUI press, drag and scroll events received by this object to an XQUIDraggableCamera,
 * which Awake resolves once.
 */
using UnityEngine;

/// <summary>
/// XQUIDragItem 用来控制 XQUIDraggableCamera.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/BrideNor/XQDrag Item")]
public class XQUIDragItem : IgnoreTimeScale
{
    public XQUIDraggableCamera draggableCamera;
    /// <summary>
    /// Set only through serialized data; when present, Awake finds or adds the camera component on
    /// it and then clears it, so it is used only once.
    /// </summary>
    [HideInInspector, SerializeField]
    private Component target;

    void Awake()
    {
        if (target != null)
        {
            if (draggableCamera == null)
            {
                draggableCamera = target.GetComponent<XQUIDraggableCamera>();
                if (draggableCamera == null) draggableCamera = target.gameObject.AddComponent<XQUIDraggableCamera>();
            }
            target = null;
        }
        else if (draggableCamera == null)
        {
            // With neither a target nor an assigned camera, the nearest XQUIDraggableCamera on
            // this object or its parents is used.
            draggableCamera = NGUITools.FindInParents<XQUIDraggableCamera>(gameObject);
        }
    }

    void OnPress(bool isPressed)
    {
        // activeSelf checks only this object's own flag, not whether its parents are active.
        if (enabled && gameObject.activeSelf && draggableCamera != null)
        {
            draggableCamera.Press(isPressed);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (enabled && gameObject.activeSelf && draggableCamera != null)
        {
            draggableCamera.Drag(delta);
        }
    }

    void OnScroll(float delta)
    {
        if (enabled && gameObject.activeSelf && draggableCamera != null)
        {
            draggableCamera.Scroll(delta);
        }
    }
}
