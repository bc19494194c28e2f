/*
 * Places this transform's children in a grid of cells m_Width wide and m_Height tall, shifting the
 * whole block so that the chosen pivot lands on the parent's origin. Reposition gathers the
 * children and optionally sorts them, then counts rows and columns and picks the first cell's
 * offset from the pivot. It then fills cells left to right and top to bottom, and nothing here
 * calls it, so it must be run again after the children change.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;

public class UIPivotGrid : MonoBehaviour
{
    #region 序列化数据

    [SerializeField]
    private int m_MaxPerLine;
    [SerializeField]
    private float m_Height;
    [SerializeField]
    private float m_Width;
    [SerializeField]
    private bool m_Sorted;
    [SerializeField]
    private UIWidget.Pivot m_Pivot = UIWidget.Pivot.Center;
    [SerializeField]
    private bool m_HideInactive = true;

    #endregion

    #region Public Methods

    public void Reposition()
    {
        // The second argument is the inverse of m_HideInactive; a null or empty result returns
        // early and leaves every position untouched.
        List<Transform> childList = CommonFunc.GetChildren(transform, !m_HideInactive);
        if (CommonFunc.IsCollectionNullOrEmpty(childList))
        {
            return;
        }

        Vector3 initPos = Vector3.zero;
        Transform child = null;
        int childCnt = childList.Count;
        int verticalGridCount = 1;
        int horizontalGridCount = childCnt;
        // With m_MaxPerLine at zero or below, every child shares one row; otherwise the row count
        // rounds up, e.g. 5 children at 3 per line gives 4/3+1 = 2 rows of 3 columns.
        if (m_MaxPerLine > 0)
        {
            verticalGridCount = (childCnt - 1) / m_MaxPerLine + 1;
            horizontalGridCount = m_MaxPerLine;
        }

        if (m_Sorted)
        {
            childList.Sort(CommonFunc.SortTransformByName);
        }

        // initPos is the first cell's position relative to the pivot; e.g. Center with 3 columns,
        // 2 rows, width 100 and height 50 gives (-100, 25).
        switch (m_Pivot)
        {
            case UIWidget.Pivot.Left:
                initPos = new Vector3(0, (verticalGridCount - 1) * m_Height / 2);
                break;
            case UIWidget.Pivot.Center:
                initPos = new Vector3(-(horizontalGridCount - 1) * m_Width / 2, (verticalGridCount - 1) * m_Height / 2);
                break;
            case UIWidget.Pivot.Right:
                initPos = new Vector3(-(horizontalGridCount - 1) * m_Width, (verticalGridCount - 1) * m_Height / 2);
                break;
            case UIWidget.Pivot.Top:
                initPos = new Vector3(-(horizontalGridCount - 1) * m_Width / 2, 0);
                break;
            case UIWidget.Pivot.Bottom:
                initPos = new Vector3(-(horizontalGridCount - 1) * m_Width / 2, (verticalGridCount - 1) * m_Height);
                break;
            case UIWidget.Pivot.TopLeft:
                initPos = new Vector3(0, 0);
                break;
            case UIWidget.Pivot.TopRight:
                initPos = new Vector3(-(horizontalGridCount - 1) * m_Width, 0);
                break;
            case UIWidget.Pivot.BottomLeft:
                initPos = new Vector3(0, (verticalGridCount - 1) * m_Height);
                break;
            case UIWidget.Pivot.BottomRight:
                initPos = new Vector3(-(horizontalGridCount - 1) * m_Width, (verticalGridCount - 1) * m_Height);
                break;
            default:
                break;
        }

        for (int i = 0; i < childList.Count; i++ )
        {
            child = childList[i];
            if (child != null)
            {
                // The column is i modulo the column count and the row is i divided by it, with
                // rows going down in y; in the example above child 4 lands at (-100+100, 25-50) =
                // (0, -25).
                child.localPosition = initPos + new Vector3((i % horizontalGridCount) * m_Width, -(i / horizontalGridCount) * m_Height, 0);
            }
        }
    }

    #endregion
}
