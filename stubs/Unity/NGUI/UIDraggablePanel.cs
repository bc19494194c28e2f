// Stand-in for the NGUI UI kit's dragging (UIDraggablePanel, UIDragPanelContents, UIDragObject, SpringPanel, SpringPosition): moves happen on the engine stand-in's transforms.
using System;
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
    public Vector3 scale = Vector3.one;
    public float scrollWheelFactor = 0.25f;
    public UIScrollBar horizontalScrollBar;
    public UIScrollBar verticalScrollBar;

    UIPanel mPanel;
    bool mPressed = false;
    bool mStartSaved = false;
    Vector3 mStartPos;
    Vector4 mStartClip;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    public Transform cachedTransform { get { return transform; } }

    public bool shouldMoveHorizontally { get { return scale.x != 0f; } }

    public bool shouldMoveVertically { get { return scale.y != 0f; } }

    /// <summary>Whether a touch is holding the panel.</summary>
    public bool IsPressed { get { return mPressed; } }

    void Awake()
    {
        SaveStart();
    }

    void SaveStart()
    {
        if (mStartSaved) return;
        mStartSaved = true;
        mStartPos = transform.localPosition;
        mStartClip = panel != null ? panel.clipRange : Vector4.zero;
    }

    /// <summary>The same move; the flag is the caller's "instant" choice, and this stand-in always moves at once.</summary>
    public void MoveRelative(Vector3 relative, bool instant)
    {
        MoveRelative(relative);
    }

    /// <summary>Moves the contents; the clip area moves the other way, so the view scrolls.</summary>
    public void MoveRelative(Vector3 relative)
    {
        SaveStart();
        transform.localPosition += relative;
        if (panel != null)
        {
            Vector4 cr = panel.clipRange;
            cr.x -= relative.x;
            cr.y -= relative.y;
            panel.clipRange = cr;
        }
    }

    /// <summary>Back to where the panel started (its top or left end).</summary>
    public void ResetPosition()
    {
        SaveStart();
        DisableSpring();
        transform.localPosition = mStartPos;
        if (panel != null) panel.clipRange = mStartClip;
        if (horizontalScrollBar != null) horizontalScrollBar.scrollValue = 0f;
        if (verticalScrollBar != null) verticalScrollBar.scrollValue = 0f;
    }

    /// <summary>Brings the contents (the panel's active widgets) back within the clip area on the axes the panel moves on, at
    /// once or by a spring; false if they were within.</summary>
    public bool RestrictWithinBounds(bool instant)
    {
        if (panel == null) return false;
        Vector2 min, max;
        UITable.CalculateBounds(transform, transform, Vector3.zero, out min, out max);
        Vector4 cr = panel.clipRange;
        Vector3 constraint = new Vector3(shouldMoveHorizontally ? Constrain(min.x, max.x, cr.x, cr.z) : 0f, shouldMoveVertically ? Constrain(min.y, max.y, cr.y, cr.w) : 0f, 0f);
        if (constraint.magnitude <= 0.001f) return false;
        if (instant) MoveRelative(constraint);
        else SpringPanel.Begin(gameObject, transform.localPosition + constraint, 13f);
        return true;
    }

    /// <summary>The move that brings min..max within the clip area of centre and size on one axis; contents larger than the
    /// area need only cover it.</summary>
    static float Constrain(float min, float max, float centre, float size)
    {
        float spare = Mathf.Max(0f, max - min - size);
        float low = centre - size * 0.5f - spare;
        float high = centre + size * 0.5f + spare;
        if (min < low) return low - min;
        return max > high ? high - max : 0f;
    }

    public void DisableSpring()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
    }

    public void Scroll(float delta)
    {
        if (enabled && scrollWheelFactor != 0f) MoveRelative(scale * (delta * scrollWheelFactor * 100f));
    }

    public void Press(bool pressed)
    {
        mPressed = pressed && enabled;
        if (mPressed) DisableSpring();
        else if (enabled) RestrictWithinBounds(false);
    }

    public void Drag(Vector2 delta)
    {
        if (enabled && mPressed) MoveRelative(Vector3.Scale(new Vector3(delta.x, delta.y, 0f), scale));
    }

    /// <summary>Scrolls so that the world point dest comes to the world point dock (on the axes the panel moves on).</summary>
    public void JumpToDestPosition(Vector3 dest, Vector3 dock)
    {
        Transform parent = transform.parent;
        Vector3 offset = parent != null ? parent.InverseTransformPoint(dock) - parent.InverseTransformPoint(dest) : dock - dest;
        if (!shouldMoveHorizontally) offset.x = 0f;
        if (!shouldMoveVertically) offset.y = 0f;
        offset.z = 0f;
        DisableSpring();
        MoveRelative(offset);
    }
}

/// <summary>Passes presses and drags on its object to the draggable panel.</summary>
public class UIDragPanelContents : MonoBehaviour
{
    public UIDraggablePanel draggablePanel;

    void Start()
    {
        if (draggablePanel == null) draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
    }

    void OnPress(bool pressed)
    {
        if (enabled && draggablePanel != null) draggablePanel.Press(pressed);
    }

    void OnDrag(Vector2 delta)
    {
        if (enabled && draggablePanel != null) draggablePanel.Drag(delta);
    }
}

/// <summary>Moves its target by the drag.</summary>
public class UIDragObject : MonoBehaviour
{
    public Transform target;
    public Vector3 scale = Vector3.one;

    void OnDrag(Vector2 delta)
    {
        if (enabled && target != null) target.localPosition += Vector3.Scale(new Vector3(delta.x, delta.y, 0f), scale);
    }
}

/// <summary>Springs a panel's position to a target over frames, moving its clip area with it, then calls onFinished. Only
/// Begin starts it: one found on a blank object that the code asks for (to stop a running spring) has no target and stays still.</summary>
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    float mThreshold = 0f;
    bool mBegun = false;

    void Update()
    {
        if (!mBegun)
        {
            enabled = false;
            return;
        }
        Vector3 before = transform.localPosition;
        if (mThreshold == 0f) mThreshold = (target - before).magnitude * 0.005f;
        Vector3 after = Vector3.Lerp(before, target, SpringPosition.SpringLerp(strength, Time.deltaTime));
        bool done = mThreshold >= (target - after).magnitude;
        if (done) after = target;
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            Vector3 offset = after - before;
            Vector4 cr = panel.clipRange;
            cr.x -= offset.x;
            cr.y -= offset.y;
            panel.clipRange = cr;
        }
        if (done)
        {
            enabled = false;
            if (onFinished != null) onFinished();
        }
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.mThreshold = 0f;
        sp.onFinished = null;
        sp.mBegun = true;
        sp.enabled = true;
        return sp;
    }
}

/// <summary>Springs an object's position to a target over frames, then tells onFinished and eventReceiver. Only Begin starts
/// it, as a panel's spring.</summary>
public class SpringPosition : MonoBehaviour
{
    public delegate void OnFinished(SpringPosition spring);

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public bool worldSpace = false;
    public bool ignoreTimeScale = false;
    public GameObject eventReceiver;
    public string callWhenFinished;
    public OnFinished onFinished;

    float mThreshold = 0f;
    bool mBegun = false;

    void Update()
    {
        if (!mBegun)
        {
            enabled = false;
            return;
        }
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        Vector3 before = worldSpace ? transform.position : transform.localPosition;
        if (mThreshold == 0f) mThreshold = (target - before).magnitude * 0.001f;
        Vector3 after = Vector3.Lerp(before, target, SpringLerp(strength, delta));
        bool done = mThreshold >= (target - after).magnitude;
        if (done) after = target;
        if (worldSpace) transform.position = after;
        else transform.localPosition = after;
        if (done)
        {
            enabled = false;
            if (onFinished != null) onFinished(this);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        }
    }

    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = go.GetComponent<SpringPosition>();
        if (sp == null) sp = go.AddComponent<SpringPosition>();
        sp.target = pos;
        sp.strength = strength;
        sp.mThreshold = 0f;
        sp.onFinished = null;
        sp.mBegun = true;
        if (!sp.enabled) sp.enabled = true;
        return sp;
    }

    /// <summary>The share of the way a spring of this strength covers in deltaTime.</summary>
    internal static float SpringLerp(float strength, float deltaTime)
    {
        if (deltaTime > 1f) deltaTime = 1f;
        return 1f - Mathf.Exp(-strength * deltaTime);
    }
}
