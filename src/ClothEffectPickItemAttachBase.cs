using PrideLor.Client.Network.Item;
using UnityEngine;

/// <summary>
/// Simple attach base to ClothEffectPickItem, also an simple implement of lazyload. Designed as base class to refactor for the new attach logic(and prefabs).
/// </summary>
public class ClothEffectPickItemAttachBase : MonoBehaviour
{
    /// <summary>
    /// Called with the item and seed to refresh the attached view. The base version shows nothing.
    /// </summary>
    public virtual void Show(CItemBase itemBase, IClothEffectSeed seed)
    {
    }
}
