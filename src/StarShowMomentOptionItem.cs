/*
 * Exposes the inspector-chosen StarShowOptionType, cast to a byte, as this menu item's OptionType.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class StarShowMomentOptionItem : GlobOptionItemBase
{
    [SerializeField]
    private StarShowOptionType m_Type;

    public override byte OptionType
    {
        get { return (byte)m_Type; }
    }
}
