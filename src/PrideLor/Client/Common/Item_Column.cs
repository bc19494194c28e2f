namespace PrideLor.Client.Common
{
    /// <summary>
    /// The item columns of a role. The Player and Bag names of one column share its value.
    /// </summary>
    public enum Item_Column : ushort
    {
        ItemRoleColumn_Equip = 0,
        ItemPlayerColumn_Res = 0,
        ItemBagColumn_Bag = 1,
        ItemPlayerColumn_Bag = 1,
        ItemBagColumn_ClothCapsule = 2,
        ItemPlayerColumn_ClothCapsule = 2,
        ItemBagColumn = 2,
        ItemBagColumn_Expandable = 3,
        ItemBagColumn_Badge = 4,
        ItemPlayerColumn_Badge = 4,
        ItemPlayerColumn_WeddingRing = 5,
        ItemBagColumn_Vehicle = 6,
        ItemBagColumn_Storage = 7,
        ItemColumn_Max = 8,
    }
}
