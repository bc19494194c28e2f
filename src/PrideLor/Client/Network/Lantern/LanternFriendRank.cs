/*
 * One friend's ranking entry, decoded in order: uint id, name, ushort rank, ushort star count,
 * then the best zone and best stage as strings.
 */
namespace PrideLor.Client.Network.Lantern
{
    public class LanternFriendRank
    {
        public uint m_FriendID;
        /// <summary>
        /// The string fields start empty, so they are not null even before DoDecode runs.
        /// </summary>
        public string m_FriendName = string.Empty;
        public ushort m_FriendRank;
        public ushort m_FriendStar;
        public string m_FriendBestZone = string.Empty;
        public string m_FriendBestStage = string.Empty;

        public LanternFriendRank() { }

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_FriendID = DataIn.GetUInt();
            m_FriendName = DataIn.GetPerfixString();
            m_FriendRank = DataIn.GetUShort();
            m_FriendStar = DataIn.GetUShort();
            m_FriendBestZone = DataIn.GetPerfixString();
            m_FriendBestStage = DataIn.GetPerfixString();
        }
    }
}
