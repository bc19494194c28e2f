/*
 * Appends a GameObject as the next cell of the UIGrid on the same object and places it directly
 * from the grid's cell size, line limit and arrangement. Reposition asks that grid to lay out all
 * of its cells again.
 */
using UnityEngine;

[RequireComponent(typeof(UIGrid))]
public class UIGridExtren : MonoBehaviour
{
    [SerializeField]
    private UIGrid m_UIGrid;

    public UIGridExtren()
    {

    }

    public void AddItemToGrid(GameObject go)
    {
        // Read before reparenting, so it is the new item's zero-based cell index.
        int count = transform.childCount;
        go.transform.parent = transform;

        Vector3 scale = go.transform.localScale;
        // Multiplies the item's local scale by this transform's world scale.
        go.transform.localScale = Vector3.Scale(scale, transform.lossyScale);

        // Calculate the child's position
        int x = count;
        int y = 0;
        if (m_UIGrid.maxPerLine > 0)
        {
            // e.g. maxPerLine 4 and count 6 give x 2 and y 1; with maxPerLine 0 every item goes on
            // one line.
            x = count % m_UIGrid.maxPerLine;
            y = count / m_UIGrid.maxPerLine;
        }

        // Vertical arrangement swaps the axes; later lines move down through negative y.
        go.transform.localPosition = (m_UIGrid.arrangement == UIGrid.Arrangement.Horizontal) ?
            new Vector3(m_UIGrid.cellWidth * x,
                        -m_UIGrid.cellHeight * y,
                        0f) :
            new Vector3(m_UIGrid.cellWidth * y,
                        -m_UIGrid.cellHeight * x,
                        0f);
    }

    public void Reposition()
    {
        m_UIGrid.repositionNow = true;
    }

}
