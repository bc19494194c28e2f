namespace PrideLor.Client.Network.Amusement
{
    public class GameMsg_C2S_RequestCreateAmusementRoom : GameMsgBase
    {
        public byte m_SceneID = 0;
        public byte m_TitleID = 0;
        public string m_RoomName = string.Empty;
        public string m_Password = string.Empty;

        public GameMsg_C2S_RequestCreateAmusementRoom()
            : base(GameMsgType.MSG_C2S_CreateAmuseRoom)
        {
        }

        /// <summary>
        /// Scene, title (room theme), name, then password; an empty password makes an open room.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_SceneID);
            DataOut.PutByte(m_TitleID);
            DataOut.PutString(m_RoomName);
            DataOut.PutString(m_Password);
            return true;
        }
    }
}
