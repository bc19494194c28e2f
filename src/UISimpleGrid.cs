using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A plain grid: items added are made children of the grid and laid out in order, MaxPerLine to a
/// row (one row when 0), CellWidth apart to the right and CellHeight apart downward.
/// </summary>
public class UISimpleGrid : MonoBehaviour
{
    [SerializeField]
    private int m_MaxPerLine = 0;
    [SerializeField]
    private float m_CellWidth = 200f;
    [SerializeField]
    private float m_CellHeight = 200f;

    private List<GameObject> m_GridItems = new List<GameObject>();

    public int MaxPerLine
    {
        get { return m_MaxPerLine; }
    }

    public float CellWidth
    {
        get { return m_CellWidth; }
    }

    public float CellHeight
    {
        get { return m_CellHeight; }
    }

    public List<GameObject> GridItems
    {
        get { return m_GridItems; }
    }

    public void AddItemToGrid(GameObject item)
    {
        AddItemToGrid(item, Vector3.zero);
    }

    /// <summary>
    /// offset is added to the item's place in the grid.
    /// </summary>
    public void AddItemToGrid(GameObject item, Vector3 offset)
    {
        if (item == null)
        {
            return;
        }
        int index = m_GridItems.Count;
        int column = m_MaxPerLine > 0 ? index % m_MaxPerLine : index;
        int row = m_MaxPerLine > 0 ? index / m_MaxPerLine : 0;

        Transform t = item.transform;
        t.parent = transform;
        t.localScale = Vector3.one;
        t.localPosition = new Vector3(column * m_CellWidth, -row * m_CellHeight, 0f) + offset;
        m_GridItems.Add(item);
    }

    public void DestoryItems()
    {
        for (int i = 0; i < m_GridItems.Count; i++)
        {
            if (m_GridItems[i] != null)
            {
                Destroy(m_GridItems[i]);
            }
        }
        m_GridItems.Clear();
    }
}
