namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// How far a player has loaded the match scene (percent).
    /// </summary>
    public class GameMsg_S2C_LoadingStartRoomProgress : GameMsgBase
    {
        public uint m_nRoleID;
        public byte m_nRate;

        public GameMsg_S2C_LoadingStartRoomProgress() : base(GameMsgType.MSG_S2C_LoadingStartRoomProgress)
        {
        }

        /// <summary>
        /// Wire order: role id, progress.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nRate = DataIn.GetByte();
            return true;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutByte(m_nRate);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_LoadingStartRoomProgress();
        }
    }
}
