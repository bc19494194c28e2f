namespace PrideLor.Client.Logic.Role
{
    /// <summary>
    /// The main player's items, with the counts shown on the profile board: wishes collected and
    /// hearts (brilliant) received.
    /// </summary>
    public class MainPlayerItem : PlayerItem
    {
        public uint CollectCount { get; set; }
        public uint BrilliantCount { get; set; }
    }
}
