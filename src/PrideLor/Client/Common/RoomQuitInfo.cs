namespace PrideLor.Client.Common
{
    /// <summary>
    /// Why and to where the player left a room, as the quit reply carries it.
    /// </summary>
    public class RoomQuitInfo
    {
        /// <summary>
        /// RoomQuitType.
        /// </summary>
        public byte m_nQuitType;
        /// <summary>
        /// RoomQuitTo.
        /// </summary>
        public byte m_nQuitTo;
        public uint m_nRoleIDKicked;

        public RoomQuitInfo()
        {
        }
    }
}
