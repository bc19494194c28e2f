namespace PrideLor.Client.Common
{
    /// <summary>
    /// An item id with its count and valid time (-1 permanent), as rewards and gifts list them.
    /// </summary>
    public interface IItemBriefInfo
    {
        uint ItemId { get; }
        ushort Count { get; }
        int Matune { get; }
    }
}
