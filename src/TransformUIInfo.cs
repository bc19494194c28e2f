using PrideLor.Client.Data.Item;

/// <summary>
/// What a transform card shows: the cloth effect transform, its name, its look item and its seal
/// item.
/// </summary>
public class TransformUIInfo
{
    public uint ClothEffectTransformID;
    public string TransformName = string.Empty;
    public CItemInfo ItemInfo;
    public CItemInfo SealItemInfo;
}
