using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Cloth
{
    /// <summary>
    /// The cloth effect success window: what succeeded, on which cloth, with which effect.
    /// </summary>
    public class ClothEffectSucWndParm
    {
        public ClothEffectSucType m_SucType;
        public uint m_ItemType;
        public uint m_EffectId;
    }
}
