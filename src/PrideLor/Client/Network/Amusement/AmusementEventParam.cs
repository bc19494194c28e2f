namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// The body of one scene event; EventID is its GAME_EVENT byte.
    /// </summary>
    public abstract class AmusementEventParam
    {
        public abstract byte EventID { get; }

        public abstract void DoDecode(NetReadBuffer DataIn);
    }
}
