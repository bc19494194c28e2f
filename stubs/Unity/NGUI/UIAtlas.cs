// Stand-in for the NGUI UI kit's atlas and font (UIAtlas, UIFont): art is not loaded, sprites and sizes are placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    [Serializable]
    public class Sprite
    {
        public string name = "Unity Bug";
        public Rect outer = new Rect(0f, 0f, 1f, 1f);
        public Rect inner = new Rect(0f, 0f, 1f, 1f);
    }

    [SerializeField] Material material;
    [SerializeField] List<Sprite> sprites = new List<Sprite>();
    [SerializeField] UIAtlas mReplacement;

    public Material spriteMaterial { get { return mReplacement != null ? mReplacement.spriteMaterial : material; } set { material = value; } }

    public List<Sprite> spriteList { get { return mReplacement != null ? mReplacement.spriteList : sprites; } set { sprites = value; } }

    public UIAtlas replacement { get { return mReplacement; } set { mReplacement = (value == this) ? null : value; } }

    /// <summary>The sprite of that name; the art is not loaded, so an unknown name gets a blank 1x1 placeholder.</summary>
    public Sprite GetSprite(string name)
    {
        if (mReplacement != null) return mReplacement.GetSprite(name);
        if (string.IsNullOrEmpty(name)) return null;
        for (int i = 0; i < sprites.Count; ++i)
        {
            if (sprites[i] != null && sprites[i].name == name) return sprites[i];
        }
        Sprite sp = new Sprite();
        sp.name = name;
        sprites.Add(sp);
        return sp;
    }
}

public class UIFont : MonoBehaviour
{
    public enum SymbolStyle
    {
        None,
        Uncolored,
        Colored,
    }

    /// <summary>Printed size in font-size units: half a unit per narrow (ASCII) character, one per wide one.</summary>
    public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle)
    {
        return EstimateSize(encoding ? NGUITools.StripSymbols(text) : text);
    }

    /// <summary>Printed size of the text as written, with no symbol or colour-code processing.</summary>
    public Vector2 CalculatePrintedSize(string text)
    {
        return EstimateSize(text);
    }

    public static void ClearDynamicFontImmediate() { }

    internal static Vector2 EstimateSize(string text)
    {
        if (string.IsNullOrEmpty(text)) return Vector2.zero;
        float width = 0f, line = 0f;
        int lines = 1;
        foreach (char c in text)
        {
            if (c == '\n')
            {
                ++lines;
                line = 0f;
                continue;
            }
            line += c < 128 ? 0.5f : 1f;
            if (line > width) width = line;
        }
        return new Vector2(width, lines);
    }
}
