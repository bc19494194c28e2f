/*
 * Holds an item id, count and Matune, set once by the constructor through private setters.
 */
namespace PrideLor.Client.Common
{
    public class ItemBriefInfo : IItemBriefInfo
    {
        public uint ItemID { get; private set; }
        public ushort Count { get; private set; }
        public int Matune { get; private set; }

        /// <summary>
        /// Satisfies IItemBriefInfo.ItemId by returning ItemID, so both names read one value.
        /// </summary>
        public uint ItemId
        {
            get { return ItemID; }
        }

        public ItemBriefInfo(uint itemId, ushort count, int matune)
        {
            ItemID = itemId;
            Count = count;
            Matune = matune;
        }
    }
}
