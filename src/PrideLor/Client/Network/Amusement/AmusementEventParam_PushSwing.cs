namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// The swing changes its power level; m_Duration is the time already played.
    /// </summary>
    public class AmusementEventParam_PushSwing : AmusementEventParam
    {
        public byte m_PowerLev = 0;
        public float m_Duration = 0f;

        public override byte EventID
        {
            get { return (byte)GAME_EVENT.SWING; }
        }

        public override void DoDecode(NetReadBuffer DataIn)
        {
            m_PowerLev = DataIn.GetByte();
            m_Duration = DataIn.GetFloat();
        }
    }
}
