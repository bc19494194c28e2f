/*
 * One bag slot as a column-and-index pair. doEncode and doDecode use the same order, column first,
 * so an entry that is written reads back unchanged.
 */
namespace PrideLor.Client.Network.Item
{
    public class MoveItemInfo
    {
        public ushort mColumn;
        public ushort mIndex;

        public MoveItemInfo() { }

        public void doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(mColumn);
            DataOut.PutUShort(mIndex);
        }

        public void doDecode(NetReadBuffer DataIn)
        {
            mColumn = DataIn.GetUShort();
            mIndex = DataIn.GetUShort();
        }
    }
}
