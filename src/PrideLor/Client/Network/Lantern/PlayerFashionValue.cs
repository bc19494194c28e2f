/*
 * Pairs a uint role id with a uint fashion value, read in that order.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class PlayerFashionValue
    {
        public uint m_RoleID;
        public uint m_FashionValue;

        public PlayerFashionValue() { }

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_RoleID = DataIn.GetUInt();
            m_FashionValue = DataIn.GetUInt();
        }
    }
}
