// Stand-in for the NGUI UI kit's event camera (UICamera): there is no input, so touches stay at rest; Notify delivers an event to a widget.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 delta;
        public Vector2 totalDelta;
        public Camera pressedCam;
        public GameObject current;
        public GameObject pressed;
        public float clickTime = 0f;
    }

    public LayerMask eventReceiverMask = -1;

    public static Camera currentCamera = null;
    public static int currentTouchID = -1;
    public static MouseOrTouch currentTouch = null;
    public static Vector2 lastTouchPosition = Vector2.zero;
    public static GameObject hoveredObject;

    static Dictionary<int, MouseOrTouch> mTouches = new Dictionary<int, MouseOrTouch>();

    public static MouseOrTouch GetTouch(int id)
    {
        MouseOrTouch touch;
        if (!mTouches.TryGetValue(id, out touch))
        {
            touch = new MouseOrTouch();
            mTouches.Add(id, touch);
        }
        return touch;
    }

    public static bool IsHighlighted(GameObject go)
    {
        return go != null && hoveredObject == go;
    }

    /// <summary>Sends the event to the object's scripts, e.g. Notify(button, "OnClick", null) for a click.</summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy) return;
        MouseOrTouch touch = GetTouch(0);
        touch.current = go;
        currentTouch = touch;
        currentTouchID = 0;
        if (obj == null) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
        else go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        currentTouch = null;
        currentTouchID = -1;
    }

    /// <summary>A whole click on the object: press, release, then OnClick.</summary>
    public static void Click(GameObject go)
    {
        Notify(go, "OnPress", true);
        Notify(go, "OnPress", false);
        Notify(go, "OnClick", null);
    }
}
