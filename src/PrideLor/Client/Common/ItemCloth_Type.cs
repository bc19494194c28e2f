namespace PrideLor.Client.Common
{
    /// <summary>
    /// The cloth slots of a role. Hair .. Transform are the 21 equip slots in the order the server
    /// sends them (GameMsg_S2C_ChangeEquip); Head is a camera framing, not a slot.
    /// </summary>
    public enum ItemCloth_Type
    {
        ItemCloth_Type_None = -1,
        ItemCloth_Type_Begin = 0,
        ItemCloth_Type_Hair = 0,
        ItemCloth_Type_Cap = 1,
        ItemCloth_Type_Face = 2,
        ItemCloth_Type_Shoulders = 3,
        ItemCloth_Type_Wing = 4,
        ItemCloth_Type_LeftHand = 5,
        ItemCloth_Type_RightHand = 6,
        ItemCloth_Type_Gloves = 7,
        ItemCloth_Type_Body = 8,
        ItemCloth_Type_Leg = 9,
        ItemCloth_Type_Hip = 10,
        ItemCloth_Type_Socks = 11,
        ItemCloth_Type_Feet = 12,
        ItemCloth_Type_Skin = 13,
        ItemCloth_Type_Suit = 14,
        ItemCloth_Type_Wrist = 15,
        ItemCloth_Type_Facial_Content = 16,
        ItemCloth_Type_TattooArm = 17,
        ItemCloth_Type_TattooBody = 18,
        ItemCloth_Type_TattooLeg = 19,
        ItemCloth_Type_Hair_Clothes = 20,
        ItemCloth_Type_Transform = 20,
        ItemCloth_Type_Max = 21,
        ItemCloth_Type_MaxNumber = 22,
        ItemCloth_Type_Head = 23,
    }
}
