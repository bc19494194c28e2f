// Stand-in for the NGUI UI kit's helpers (NGUITools, NGUIMath), working on the engine stand-in's hierarchy.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    /// <summary>The first component of type T on the object or any of its parents.</summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        // A placeholder answers every GetComponent: a parent that holds the component comes first.
        for (Transform held = go.transform; held != null; held = held.parent)
        {
            T[] found = held.gameObject.GetComponents<T>();
            if (found.Length > 0) return found[0];
        }
        Transform t = go.transform;
        while (t != null)
        {
            T comp = t.GetComponent<T>();
            if (comp != null) return comp;
            t = t.parent;
        }
        return null;
    }

    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        Attach(parent, go);
        return go;
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = UnityEngine.Object.Instantiate(prefab);
        if (go != null) Attach(parent, go);
        return go;
    }

    static void Attach(GameObject parent, GameObject go)
    {
        if (parent == null) return;
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    public static int CalculateNextDepth(GameObject go)
    {
        int depth = -1;
        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>();
        for (int i = 0; i < widgets.Length; ++i) depth = Mathf.Max(depth, widgets[i].depth);
        return depth + 1;
    }

    public static T AddWidget<T>(GameObject go) where T : UIWidget
    {
        int depth = CalculateNextDepth(go);
        T widget = AddChild(go).AddComponent<T>();
        widget.depth = depth;
        widget.transform.localScale = new Vector3(100f, 100f, 1f);
        widget.gameObject.name = typeof(T).Name;
        return widget;
    }

    public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
    {
        UISprite sprite = AddWidget<UISprite>(go);
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        return sprite;
    }

    public static void AddWidgetCollider(GameObject go)
    {
        // Adds a BoxCollider of default size, and only when the object has no collider at all;
        // NGUI's version sizes the box to the bounds of the object's widgets and also resizes an
        // existing box.
        if (go != null && go.GetComponent<Collider>() == null) go.AddComponent<BoxCollider>();
    }

    public static void DestroyImmediate(UnityEngine.Object obj)
    {
        if (obj != null) UnityEngine.Object.DestroyImmediate(obj);
    }

    /// <summary>Length of the colour code ("[rrggbb]" or "[-]") at index, or 0; a parsed colour is pushed on / popped off colors.</summary>
    public static int ParseSymbol(string text, int index, List<Color> colors, bool premultiply)
    {
        int length = text.Length;
        if (index + 2 < length && text[index] == '[')
        {
            if (text[index + 1] == '-' && text[index + 2] == ']')
            {
                if (colors != null && colors.Count > 1) colors.RemoveAt(colors.Count - 1);
                return 3;
            }
            if (index + 7 < length && text[index + 7] == ']')
            {
                int rgb;
                if (!int.TryParse(text.Substring(index + 1, 6), System.Globalization.NumberStyles.HexNumber, null, out rgb)) return 0;
                if (colors != null)
                {
                    // The premultiply argument is ignored in this stub; NGUI's version scales the
                    // parsed colour by its alpha when premultiply is set.
                    Color c = new Color(((rgb >> 16) & 0xff) / 255f, ((rgb >> 8) & 0xff) / 255f, (rgb & 0xff) / 255f, colors.Count > 0 ? colors[colors.Count - 1].a : 1f);
                    colors.Add(c);
                }
                return 8;
            }
        }
        return 0;
    }

    internal static string StripSymbols(string text)
    {
        if (string.IsNullOrEmpty(text) || text.IndexOf('[') < 0) return text ?? "";
        StringBuilder sb = new StringBuilder(text.Length);
        for (int i = 0; i < text.Length; )
        {
            int n = text[i] == '[' ? ParseSymbol(text, i, null, false) : 0;
            if (n > 0)
            {
                i += n;
                continue;
            }
            sb.Append(text[i++]);
        }
        return sb.ToString();
    }
}

public static class NGUIMath
{
    static List<UIWidget> mIgnoreWidgets = new List<UIWidget>();

    /// <summary>Leaves the widget out of widget bounds calculations until removed again.</summary>
    public static void AddIgnoreWidget(UIWidget widget)
    {
        if (widget != null && !mIgnoreWidgets.Contains(widget)) mIgnoreWidgets.Add(widget);
    }

    public static void RemoveIgnoreWidget(UIWidget widget)
    {
        mIgnoreWidgets.Remove(widget);
    }
}
