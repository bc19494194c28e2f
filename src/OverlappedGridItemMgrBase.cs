/*
 * Abstract component base that creates a number of items for a controller and returns them by
 * index.
 */
using UnityEngine;

public abstract class OverlappedGridItemMgrBase : MonoBehaviour
{
    public abstract void CreateItems( int itemCount, IOvrelappedItemCtrl itemCtrl );

    public abstract OverlappedItemBase GetItem( int index );
}
