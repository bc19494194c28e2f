/*
 * Client request that sends a list of bag slots to move: doEncode writes a ushort count, then the
 * column-and-index pair of each MoveItemInfo.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Item
{
    /// <summary>
    ///  只能从包裹 移动物品 到 仓库
    /// </summary>
    public class GameMsg_C2S_MoveItem : GameMsgBase
    {
        public List<MoveItemInfo> mListMoveItemInfo = new List<MoveItemInfo>();

        public GameMsg_C2S_MoveItem() : base(GameMsgType.MSG_C2S_MoveItem)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The loop uses this cast count, so the header and the number of entries written
            // always agree.
            ushort addItemCount = (ushort)mListMoveItemInfo.Count;
            DataOut.PutUShort(addItemCount);

            for (int i = 0; i < addItemCount; i++)
            {
                mListMoveItemInfo[i].doEncode(DataOut);
            }
            return true;
        }
    };
}
