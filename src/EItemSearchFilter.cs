/// <summary>
/// Item search categories; Max sits last, so its value 14 counts the members before it.
/// </summary>
public enum EItemSearchFilter
{ALL,
HAIR,
JACKET,
PANT,
SHOES,
PROPS,
BADGE,
HANDWING,
WEDDINGRING,
OTHER,
VEHICLE,
WINGONLY,
HANDONLY,
TATTOO,
Max}
