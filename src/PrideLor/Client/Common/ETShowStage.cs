namespace PrideLor.Client.Common
{
    /// <summary>
    /// The server's catwalk (team show) stage byte.
    /// </summary>
    public enum ETShowStage : byte
    {
        ETShowStage_None = 0,
        ETShowStage_SigningUp = 1,
        ETShowStage_Preparing = 2,
        ETShowStage_WaitingStart = 3,
        ETShowStage_Fighting = 4,
        ETShowStage_End = 5
    }
}
