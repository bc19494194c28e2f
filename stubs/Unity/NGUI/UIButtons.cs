// Stand-in for the NGUI UI kit's buttons and listener (UIEventListener, UIButtonMessage, UIButtonColor, UIButton, UIButtonScale, UIButtonTween, UIImageButton).
using System;
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    /// <summary>
    /// Only click, press and drag are relayed; NGUI's listener also has hover, select, scroll, drop
    /// and key delegates, among others.
    /// </summary>
    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    void OnClick() { if (onClick != null) onClick(gameObject); }

    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

    void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

/// <summary>Sends functionName (with this object as the argument) to target, or to its own object, when clicked.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;
    public bool includeChildren = false;

    /// <summary>
    /// Only a click sends here; NGUI's version picks the moment from its trigger field, such as
    /// hover, press or release.
    /// </summary>
    void OnClick()
    {
        if (enabled) Send();
    }

    void Send()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        GameObject go = target != null ? target : gameObject;
        if (includeChildren)
        {
            Transform[] children = go.GetComponentsInChildren<Transform>();
            for (int i = 0; i < children.Length; ++i) children[i].gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }
}

/// <summary>Tints the target widget while hovered or pressed.</summary>
public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    public GameObject tweenTarget;
    public Color hover = new Color(0.6f, 1f, 0.2f, 1f);
    public Color pressed = Color.grey;
    public float duration = 0.2f;

    protected Color mColor;
    protected bool mStarted = false;

    public Color defaultColor
    {
        get
        {
            Init();
            return mColor;
        }
        set
        {
            Init();
            mColor = value;
        }
    }

    void Init()
    {
        if (mStarted) return;
        mStarted = true;
        if (tweenTarget == null) tweenTarget = gameObject;
        UIWidget widget = tweenTarget.GetComponent<UIWidget>();
        // An object with no widget starts from white; NGUI's version reads its renderer's material
        // colour or its light's colour instead.
        mColor = widget != null ? widget.color : Color.white;
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (!enabled) return;
        Init();
        // On release this goes to the default colour; NGUI's version goes back to the hover colour
        // while the object is still highlighted.
        TweenColor.Begin(tweenTarget, duration, isPressed ? pressed : mColor);
    }

    protected virtual void OnHover(bool isOver)
    {
        if (!enabled) return;
        Init();
        TweenColor.Begin(tweenTarget, duration, isOver ? hover : mColor);
    }
}

public class UIButton : UIButtonColor
{
    public Color disabledColor = Color.grey;
    bool mEnabled = true;

    /// <summary>Whether the button takes clicks (its collider is switched with it).</summary>
    public bool isEnabled
    {
        // The flag is kept apart from the collider; NGUI's getter reads whether the collider is
        // enabled.
        get { return mEnabled; }
        set
        {
            mEnabled = value;
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
            if (tweenTarget == null) tweenTarget = gameObject;
            TweenColor.Begin(tweenTarget, 0f, value ? defaultColor : disabledColor);
        }
    }

    protected override void OnPress(bool isPressed) { if (mEnabled) base.OnPress(isPressed); }

    protected override void OnHover(bool isOver) { if (mEnabled) base.OnHover(isOver); }
}

/// <summary>Scales the target while hovered or pressed.</summary>
public class UIButtonScale : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    public float duration = 0.2f;

    Vector3 mScale;
    bool mStarted = false;

    void Init()
    {
        if (mStarted) return;
        mStarted = true;
        if (tweenTarget == null) tweenTarget = transform;
        mScale = tweenTarget.localScale;
    }

    void OnPress(bool isPressed)
    {
        if (!enabled) return;
        Init();
        TweenScale.Begin(tweenTarget.gameObject, duration, isPressed ? Vector3.Scale(mScale, pressed) : mScale);
    }

    void OnHover(bool isOver)
    {
        if (!enabled) return;
        Init();
        TweenScale.Begin(tweenTarget.gameObject, duration, isOver ? Vector3.Scale(mScale, hover) : mScale);
    }
}

/// <summary>Plays the tweens on tweenTarget (its own object when unset) when clicked.</summary>
public class UIButtonTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public AnimationOrTween.Direction playDirection = AnimationOrTween.Direction.Forward;
    public bool resetOnPlay = false;

    void OnClick()
    {
        if (!enabled) return;
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        UITweener[] tweens = go.GetComponents<UITweener>();
        for (int i = 0; i < tweens.Length; ++i)
        {
            UITweener tw = tweens[i];
            bool forward = playDirection != AnimationOrTween.Direction.Reverse;
            if (playDirection == AnimationOrTween.Direction.Toggle) forward = tw.direction != AnimationOrTween.Direction.Forward;
            if (resetOnPlay) tw.Reset();
            tw.Play(forward);
        }
    }
}

/// <summary>Shows normalSprite, hoverSprite, pressedSprite or disabledSprite on its target sprite.</summary>
public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;

    bool mEnabled = true;

    public bool isEnabled
    {
        get { return mEnabled; }
        set
        {
            mEnabled = value;
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
            UpdateImage();
        }
    }

    void OnEnable()
    {
        if (target == null) target = GetComponentInChildren<UISprite>();
        UpdateImage();
    }

    void UpdateImage()
    {
        if (target == null) return;
        if (!mEnabled) target.spriteName = string.IsNullOrEmpty(disabledSprite) ? normalSprite : disabledSprite;
        else target.spriteName = UICamera.IsHighlighted(gameObject) ? hoverSprite : normalSprite;
    }

    void OnHover(bool isOver)
    {
        if (mEnabled && target != null) target.spriteName = isOver ? hoverSprite : normalSprite;
    }

    void OnPress(bool pressed)
    {
        if (mEnabled && target != null) target.spriteName = pressed ? pressedSprite : normalSprite;
    }
}
