namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// The body of one amusement action. ActionType is the byte written before it in
    /// GameMsg_C2S_DoAmusementAction and read before it in GameMsg_S2C_DoAmusementActionSuc.
    /// </summary>
    public abstract class AmusementActionParam
    {
        public abstract byte ActionType { get; }

        public abstract void DoDecode(NetReadBuffer DataIn);

        public abstract void DoEncode(NetWriteBuffer DataOut);
    }
}
