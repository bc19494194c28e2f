namespace PrideLor.Client.Logic.MsgBox
{
    /// <summary>
    /// The data of a queued tip: its text, its kind and the arguments handed back when the player
    /// accepts it.
    /// </summary>
    public class TipInfo
    {
        public string tips = string.Empty;
        public TipMsgType type;
        public object paramYes;
    }
}
