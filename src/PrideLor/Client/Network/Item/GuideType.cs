/*
 * Ushort guide flags with one bit per guide, from 1 up to 256, so several guides can be combined
 * with bitwise OR; None is 0.
 */
namespace PrideLor.Client.Network.Item
{
    public enum GuideType : ushort
    {
        None = 0,
        ExpericeCard = 1,
        ItemBagGuide = 2,
        BigMamaComplete = 4,
        BigMamaRecivePrize = 8,
        RoomGuide = 16,
        FairyLevel = 32,
        FairyStorage = 64,
        FairyScene = 128,
        DanceGroup = 256,
    }
}
