/*
 * Server reply listing destination bag slots: a ushort count, then that many column-and-index
 * pairs decoded into mListMoveItemDestInfo.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Item
{
    /// <summary>
    ///  从仓库拿到包裹 都是在同一个列表中
    /// </summary>
    public class GameMsg_S2C_MoveItemSuccess : GameMsgBase
    {
        public List<MoveItemInfo> mListMoveItemDestInfo = new List<MoveItemInfo>();

        public GameMsg_S2C_MoveItemSuccess():base(GameMsgType.MSG_S2C_MoveItemSuccess)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Each MoveItemInfo reads a column and then an index, so a count of 2 consumes four
            // more ushorts after this one.
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; ++i)
            {
                MoveItemInfo info = new MoveItemInfo();
                info.doDecode(DataIn);
                mListMoveItemDestInfo.Add(info);
            }
            return true;
        }

        // create msg
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MoveItemSuccess();
        }
    };
}
