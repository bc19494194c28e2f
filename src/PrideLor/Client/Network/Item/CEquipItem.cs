using System;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// Equipment: a cloth, badge, ring or vehicle, with the cloth effect put on it.
    /// </summary>
    public class CEquipItem : CItemBase
    {
        public uint m_EffectId = 0;

        /// <summary>
        /// True while the item is worn (it lies in the equip column).
        /// </summary>
        public bool IsEquiped
        {
            get { return m_nColumn == (ushort)Item_Column.ItemRoleColumn_Equip; }
        }

        public int GetClothPos()
        {
            return m_ItemInfo != null ? m_ItemInfo.GetClothPos() : (int)ItemCloth_Type.ItemCloth_Type_None;
        }

        public override void doDecode(NetReadBuffer DataIn)
        {
            base.doDecode(DataIn);
            m_EffectId = DataIn.GetUInt();
        }
    }
}
