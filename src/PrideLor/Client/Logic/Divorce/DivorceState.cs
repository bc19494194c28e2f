namespace PrideLor.Client.Logic.Divorce
{
    /// <summary>
    /// The couple's divorce progress as the server sends it (GameMsg_S2C_ReciveDivorceAction.m_DivorceState).
    /// </summary>
    public enum DivorceState : byte
    {
        Normal = 0,
        Divorcing = 1,
        Divorced = 2,
    }

    /// <summary>
    /// The same states as byte constants, for comparing with DivorceData.m_DivorceState directly.
    /// </summary>
    public static class EDivorceState
    {
        public const byte EDCS_Normal = 0;
        public const byte EDCS_Divorcing = 1;
        public const byte EDCS_Divorced = 2;
    }

    /// <summary>
    /// Numbers of the "Divorce_Greeting_N" tips; Max is the exclusive bound.
    /// </summary>
    public enum GreetingContentID
    {
        One = 1,
        Two,
        Three,
        Max,
    }
}
