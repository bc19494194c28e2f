namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// The carousel turns; m_Duration is how far into the ride it already is.
    /// </summary>
    public class AmusementEventParam_MerryGoRound : AmusementEventParam
    {
        public float m_Duration = 0f;
        public string m_MusicName = string.Empty;

        public override byte EventID
        {
            get { return (byte)GAME_EVENT.EXCAIBUR; }
        }

        public override void DoDecode(NetReadBuffer DataIn)
        {
            m_Duration = DataIn.GetFloat();
            m_MusicName = DataIn.GetPerfixString();
        }
    }
}
