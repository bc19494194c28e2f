/*
 * Abstract base for the cells of a UIOverlappedGrid; subclasses implement its callbacks and keep
 * the grid and their index in these fields.
 */
using UnityEngine;

public abstract class UIOverlappedCell : MonoBehaviour
{
    abstract public void OnCellCreate(UIOverlappedGrid parent, int nCellIndex);
    abstract public void OnCellSelect(int nCellIndex);
    abstract public void OnCellRefresh(int nCellIndex);
    abstract public void OnCellShow(int nCellIndex);
    abstract public void OnCellHide();

    protected UIOverlappedGrid mParentGrid;
    protected int mCellIndex;
}
