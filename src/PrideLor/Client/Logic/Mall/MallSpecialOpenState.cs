namespace PrideLor.Client.Logic.Mall
{
    /// <summary>
    /// The state of a special mall sale, as the group buying page reads it by number: 0 is not
    /// open (what MallSpecialData clears to), then coming soon, on sale and finished.
    /// </summary>
    public enum MallSpecialOpenState : byte
    {
        BeforeShowtime = 1,
        ShowTime = 2,
        AfterShowtime = 3
    }
}
