/*
 * Client request that writes column, index, item id and count in that fixed order. Set all four
 * before encoding.
 */
namespace PrideLor.Client.Network.Item
{
    // 客户端请求使用物品
    public class GameMsg_C2S_UseMutipleItem : GameMsgBase
    {
        public ushort nColumn;
        public ushort nIndex;
        public uint nItemId;
        public int nCount;

        public GameMsg_C2S_UseMutipleItem() : base(GameMsgType.MSG_C2S_UseMutipleItem)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // A null buffer writes nothing and returns false. Otherwise all four fields are
            // written and the result is true.
            if (null != DataOut)
            {
                DataOut.PutUShort(nColumn);
                DataOut.PutUShort(nIndex);
                DataOut.PutUInt(nItemId);
                DataOut.PutInt(nCount);

                return true;
            }

            return false;
        }
    };
}
