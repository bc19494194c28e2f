namespace PrideLor.Client.Logic.Lantern
{
    /// <summary>
    /// How the lantern zone screen opens after a stage: ready for the next stage or offering a skip.
    /// </summary>
    public enum LanternWndOpenType : byte
    {
        Show_ReadyNext = 0,
        Show_Skip = 1
    }
}
