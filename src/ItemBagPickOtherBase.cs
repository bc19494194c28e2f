/*
 * Abstract base for a component that receives arbitrary data when shown.
 */
using UnityEngine;
using PrideLor.Client.Common;

public abstract class ItemBagPickOtherBase : MonoBehaviour 
{
	public abstract void OnShow(object data);
}
