namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// The state of a special mall sale.
    /// </summary>
    public enum MallSpecialOpenState : byte
    {
        BeforeShowtime = 0,
        ShowTime = 1,
        AfterShowtime = 2
    }
}
