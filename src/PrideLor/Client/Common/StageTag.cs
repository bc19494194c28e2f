namespace PrideLor.Client.Common
{
    /// <summary>
    /// The '#' tags of a stage file: "#Round n: notes" lines and the "#PatEnd" line that closes a
    /// block of rounds.
    /// </summary>
    public enum StageTag : byte
    {
        none = 0,
        Round = 1,
        PatEnd = 2,
    }
}
