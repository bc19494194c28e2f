namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// One row of the room list: id, name, lock, scene, theme colour, whether it is a catwalk
    /// scene, and the sexes of the guests in it (at most eight are kept).
    /// </summary>
    public class AmusementRoomBrief
    {
        public uint m_RoomID = 0;
        public string m_RoomName = string.Empty;
        public bool m_HasPwd = false;
        public int m_Scene = 0;
        public byte m_Color = 0;
        public bool m_isCatWalk = false;
        public byte[] m_PlayerSex = new byte[0];

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_RoomID = DataIn.GetUInt();
            m_RoomName = DataIn.GetPerfixString();
            m_HasPwd = DataIn.GetBool();
            m_Scene = DataIn.GetByte();
            m_Color = DataIn.GetByte();
            m_isCatWalk = DataIn.GetBool();
            ushort count = DataIn.GetUShort();
            byte[] sexes = new byte[count];
            for (int i = 0; i < count; ++i)
            {
                sexes[i] = DataIn.GetByte();
            }
            m_PlayerSex = sexes;
        }
    }
}
