/*
 * Abstract component base whose subclasses react when the current page or total page count
 * changes.
 */
using UnityEngine;
using PrideLor.Client.Common;

public abstract class IOvrelappedItemCtrl : MonoBehaviour
{
	public abstract void OnUpdatePage (int curPage, int totalPage);
}
