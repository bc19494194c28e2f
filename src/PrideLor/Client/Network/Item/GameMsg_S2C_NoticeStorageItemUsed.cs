/*
 * Server notice listing items used from storage: a ushort count, then that many RewardItemElem
 * records decoded into mListUsedItem.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Item
{
    public class GameMsg_S2C_NoticeStorageItemUsed : GameMsgBase
    {
        public List<RewardItemElem> mListUsedItem = new List<RewardItemElem>();

        public GameMsg_S2C_NoticeStorageItemUsed():base(GameMsgType.MSG_S2C_NoticeStorageItemUsed)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A count of zero leaves the list empty. The list is never cleared, so each instance
            // decodes a single message.
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; ++i)
            {
                RewardItemElem elem = new RewardItemElem();
                elem.doDecode(DataIn);
                mListUsedItem.Add(elem);
            }
            return true;
        }

        // create msg
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NoticeStorageItemUsed();
        }
    }
}
