// Stand-in for the NGUI UI kit's widgets (UIWidget, UILabel, UISprite, UISlicedSprite, UITexture): they keep what is set and give it back.
using System;
using System.Text;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mDepth = 0;
    protected Material mMat;
    protected Texture mTex;
    protected UIPanel mPanel;

    public Color color { get { return mColor; } set { mColor = value; } }

    public float alpha { get { return mColor.a; } set { mColor.a = value; } }

    public int depth { get { return mDepth; } set { mDepth = value; } }

    public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

    public Vector2 pivotOffset
    {
        get
        {
            Vector2 v = Vector2.zero;
            if (mPivot == Pivot.Top || mPivot == Pivot.Center || mPivot == Pivot.Bottom) v.x = -0.5f;
            else if (mPivot == Pivot.TopRight || mPivot == Pivot.Right || mPivot == Pivot.BottomRight) v.x = -1f;
            if (mPivot == Pivot.Left || mPivot == Pivot.Center || mPivot == Pivot.Right) v.y = 0.5f;
            else if (mPivot == Pivot.BottomLeft || mPivot == Pivot.Bottom || mPivot == Pivot.BottomRight) v.y = 1f;
            return v;
        }
    }

    public Transform cachedTransform { get { return transform; } }

    public virtual Material material { get { return mMat; } set { mMat = value; } }

    public virtual Texture mainTexture { get { return mTex; } set { mTex = value; } }

    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
            return mPanel;
        }
        set { mPanel = value; }
    }

    public virtual Vector2 relativeSize { get { return Vector2.one; } }

    /// <summary>
    /// Does nothing in this stub; NGUI's UIWidget rounds the transform's scale and position to
    /// whole pixels here.
    /// </summary>
    public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline,
    }

    [SerializeField] UIFont mFont;
    [SerializeField] string mText = "";
    [SerializeField] int mMaxLineWidth = 0;
    [SerializeField] bool mEncoding = true;
    [SerializeField] int mMaxLineCount = 0;
    [SerializeField] UIFont.SymbolStyle mSymbols = UIFont.SymbolStyle.Uncolored;
    [SerializeField] Effect mEffectStyle = Effect.None;
    [SerializeField] Color mEffectColor = Color.black;

    public UIFont font { get { return mFont; } set { mFont = value; } }

    public string text { get { return mText; } set { mText = value ?? ""; } }

    public int lineWidth { get { return mMaxLineWidth; } set { mMaxLineWidth = value; } }

    public bool supportEncoding { get { return mEncoding; } set { mEncoding = value; } }

    public int maxLineCount { get { return mMaxLineCount; } set { mMaxLineCount = value; } }

    public UIFont.SymbolStyle symbolStyle { get { return mSymbols; } set { mSymbols = value; } }

    public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }

    public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }

    /// <summary>The text as shown: colour codes taken out when encoding is on.</summary>
    public string processedText { get { return mEncoding ? NGUITools.StripSymbols(mText) : mText; } }

    /// <summary>Printed size in font-size units (the transform's scale is the font size).</summary>
    public override Vector2 relativeSize { get { return UIFont.EstimateSize(processedText); } }
}

public class UISprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
        Tiled,
        Filled,
    }

    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName = "";
    [SerializeField] Type mType = Type.Simple;
    [SerializeField] float mFillAmount = 1.0f;

    public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

    public virtual Type type { get { return mType; } set { mType = value; } }

    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }

    public UIAtlas.Sprite GetAtlasSprite()
    {
        return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
    }

    public override Material material { get { return mAtlas != null ? mAtlas.spriteMaterial : null; } }

    public override void MakePixelPerfect()
    {
        UIAtlas.Sprite sp = GetAtlasSprite();
        if (sp == null || mType == Type.Sliced || mType == Type.Tiled) return;
        Vector3 scale = transform.localScale;
        transform.localScale = new Vector3(Mathf.RoundToInt(sp.outer.width), Mathf.RoundToInt(sp.outer.height), scale.z);
    }
}

public class UISlicedSprite : UISprite
{
    public override Type type { get { return Type.Sliced; } }
}

public class UITexture : UIWidget
{
}
