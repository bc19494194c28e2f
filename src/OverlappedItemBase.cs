/*
 * Abstract base for overlapped grid items. Subclasses provide the data, refresh, teardown and
 * controller-binding steps. CurIndex stays -1 until OverlappedGridItemMgr assigns the slot number.
 */
using UnityEngine;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;

public abstract class OverlappedItemBase : DragpanelItem
{
    private int m_CurIndex = -1;
    public int CurIndex
    {
        get { return m_CurIndex; }
        set
        {
            m_CurIndex = value;
        }
    }

    public abstract void InitItem(object data);

    public abstract void RefreshItem();

    public abstract void DestroyItem();

    public abstract void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid);

    /// <summary>
    /// Empty by default; subclasses override it only if they need the grid reference.
    /// </summary>
    public virtual void SetOverlappedContent(UIOverlappedGrid grid){ }
}
