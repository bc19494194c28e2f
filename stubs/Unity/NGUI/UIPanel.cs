// Stand-in for the NGUI UI kit's panel, draw call and root (UIPanel, UIDrawCall, UIRoot): they keep what is set; nothing is drawn.
using System;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    [SerializeField] float mAlpha = 1f;
    [SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
    [SerializeField] Vector4 mClipRange = Vector4.zero;
    [SerializeField] Vector2 mClipSoftness = new Vector2(40f, 40f);

    public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

    public UIDrawCall.Clipping clipping { get { return mClipping; } set { mClipping = value; } }

    /// <summary>Clip centre (x, y) and size (z, w) in the panel's local space.</summary>
    public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }

    public Vector2 clipSoftness { get { return mClipSoftness; } set { mClipSoftness = value; } }

    public Transform cachedTransform { get { return transform; } }
}

public class UIDrawCall : MonoBehaviour
{
    public enum Clipping
    {
        None,
        HardClip,
        AlphaClip,
        SoftClip,
    }
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;

    /// <summary>UI units per screen pixel.</summary>
    public float pixelSizeAdjustment { get { return Screen.height > 0 ? (float)manualHeight / Screen.height : 1f; } }
}
