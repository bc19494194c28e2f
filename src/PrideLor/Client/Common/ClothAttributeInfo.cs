namespace PrideLor.Client.Common
{
    /// <summary>
    /// A cloth's attribute: which attribute (scheme id) and its value.
    /// </summary>
    public class ClothAttributeInfo
    {
        public byte m_nAttrID;
        public uint m_nAttrValue;

        public ClothAttributeInfo(byte attrId, uint attrValue)
        {
            m_nAttrID = attrId;
            m_nAttrValue = attrValue;
        }

        public static ClothAttributeInfo CopyClothAttributeInfo(ClothAttributeInfo info)
        {
            return info != null ? new ClothAttributeInfo(info.m_nAttrID, info.m_nAttrValue) : null;
        }
    }
}
