namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// A guest left. A non-zero m_NewHostId names the guest who became host, with the room
    /// password the new host may see.
    /// </summary>
    public class GameMsg_S2C_QuitAmusementPlayer : GameMsgBase
    {
        public uint m_QuitPlayerId = 0;
        public uint m_NewHostId = 0;
        public string m_Passward = string.Empty;

        public GameMsg_S2C_QuitAmusementPlayer()
            : base(GameMsgType.MSG_S2C_AmuseQuitPlayer)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_QuitPlayerId = DataIn.GetUInt();
            m_NewHostId = DataIn.GetUInt();
            m_Passward = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitAmusementPlayer();
        }
    }
}
