namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// The undersea boat sails to dock m_DesDock; m_Duration is the time already sailed.
    /// </summary>
    public class AmusementEventParam_UnderseaBoat : AmusementEventParam
    {
        public byte m_DesDock = 0;
        public float m_Duration = 0f;

        public override byte EventID
        {
            get { return (byte)GAME_EVENT.UNDERSEA_BOAT; }
        }

        public override void DoDecode(NetReadBuffer DataIn)
        {
            m_DesDock = DataIn.GetByte();
            m_Duration = DataIn.GetFloat();
        }
    }
}
