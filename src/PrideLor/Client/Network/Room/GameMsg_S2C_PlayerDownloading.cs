namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// How far a player has loaded the match's music (0 to 100).
    /// </summary>
    public class GameMsg_S2C_PlayerDownloading : GameMsgBase
    {
        public uint m_nRoleID;
        public byte m_nProgress;

        public GameMsg_S2C_PlayerDownloading() : base(GameMsgType.MSG_S2C_PlayerDownloading)
        {
        }

        /// <summary>
        /// Wire order: role id, progress.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nProgress = DataIn.GetByte();
            return true;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutByte(m_nProgress);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_PlayerDownloading();
        }
    }
}
