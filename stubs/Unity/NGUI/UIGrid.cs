// Stand-in for the NGUI UI kit's layouts (UIGrid, UITable): Reposition lays the active children out on the engine stand-in's transforms.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Lays the children out in cells of cellWidth x cellHeight, maxPerLine to a line (0 = one line).</summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow = false;
    public bool sorted = false;
    public bool hideInactive = true;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>
    /// Only moves the children; NGUI's UIGrid also finds a UIDraggablePanel above it and updates
    /// that panel's scroll bars once the layout is done.
    /// </summary>
    public void Reposition()
    {
        List<Transform> list = UITable.GetChildren(transform, sorted, hideInactive);
        int x = 0;
        int y = 0;
        for (int i = 0; i < list.Count; ++i)
        {
            Transform t = list[i];
            float depth = t.localPosition.z;
            t.localPosition = (arrangement == Arrangement.Horizontal) ?
                new Vector3(cellWidth * x, -cellHeight * y, depth) :
                new Vector3(cellWidth * y, -cellHeight * x, depth);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}

/// <summary>Lays the children out in rows of columns (0 = one row), each child by the size of its widgets.</summary>
public class UITable : MonoBehaviour
{
    public int columns = 0;
    public Vector2 padding = Vector2.zero;
    public bool sorted = false;
    public bool hideInactive = true;
    public bool repositionNow = false;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public void Reposition()
    {
        List<Transform> list = GetChildren(transform, sorted, hideInactive);
        float xOffset = 0f;
        float yOffset = 0f;
        float rowHeight = 0f;
        int x = 0;
        for (int i = 0; i < list.Count; ++i)
        {
            Transform t = list[i];
            Vector2 min, max;
            CalculateBounds(t, t.parent, t.localPosition, out min, out max);
            Vector3 pos = t.localPosition;
            // Puts the top-left corner of the child's widgets at the current cell corner.
            pos.x += xOffset + padding.x - min.x;
            pos.y += -yOffset - padding.y - max.y;
            t.localPosition = pos;
            xOffset += max.x - min.x + padding.x * 2f;
            rowHeight = Mathf.Max(rowHeight, max.y - min.y + padding.y * 2f);
            if (++x >= columns && columns > 0)
            {
                x = 0;
                xOffset = 0f;
                yOffset += rowHeight;
                rowHeight = 0f;
            }
        }
    }

    internal static List<Transform> GetChildren(Transform root, bool sorted, bool hideInactive)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < root.childCount; ++i)
        {
            Transform t = root.GetChild(i);
            if (t != null && (!hideInactive || t.gameObject.activeSelf)) list.Add(t);
        }
        // Sorts by ordinal character codes, so "B" comes before "a"; NGUI sorts children by name
        // with string.Compare, which orders them by culture.
        if (sorted) list.Sort(delegate(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); });
        return list;
    }

    /// <summary>The rectangle the active widgets under child cover, in space's space relative to origin (none: a point at
    /// origin).</summary>
    internal static void CalculateBounds(Transform child, Transform space, Vector3 origin, out Vector2 min, out Vector2 max)
    {
        min = Vector2.zero;
        max = Vector2.zero;
        bool first = true;
        UIWidget[] widgets = child.GetComponentsInChildren<UIWidget>();
        for (int i = 0; i < widgets.Length; ++i)
        {
            UIWidget w = widgets[i];
            Vector2 size = w.relativeSize;
            Vector2 offset = w.pivotOffset;
            float cx = (offset.x + 0.5f) * size.x;
            float cy = (offset.y - 0.5f) * size.y;
            for (int c = 0; c < 2; ++c)
            {
                Vector3 corner = new Vector3(cx + (c == 0 ? -0.5f : 0.5f) * size.x, cy + (c == 0 ? -0.5f : 0.5f) * size.y, 0f);
                Vector3 world = w.cachedTransform.TransformPoint(corner);
                Vector3 local = (space != null ? space.InverseTransformPoint(world) : world) - origin;
                if (first)
                {
                    min = new Vector2(local.x, local.y);
                    max = min;
                    first = false;
                }
                else
                {
                    min = Vector2.Min(min, new Vector2(local.x, local.y));
                    max = Vector2.Max(max, new Vector2(local.x, local.y));
                }
            }
        }
    }
}
