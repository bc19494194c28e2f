namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// A role got extra experience in the room.
    /// </summary>
    public class AmusementEventParam_ExtraExp : AmusementEventParam
    {
        public uint m_RoleID = 0;
        public int m_Exp = 0;

        public override byte EventID
        {
            get { return (byte)GAME_EVENT.DANCE_EVENT; }
        }

        public override void DoDecode(NetReadBuffer DataIn)
        {
            m_RoleID = DataIn.GetUInt();
            m_Exp = DataIn.GetInt();
        }
    }
}
