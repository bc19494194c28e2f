/*
 * Builds the find-player choices from two ushort-counted sections. The first is a flat list of
 * first-level items. The second is a list of kinds, each sent as a kind byte followed by its own
 * counted item list.
 */
using System.Collections.Generic;
using PrideLor.Client.Logic.Friend;

namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// The choices of the find-player screen: the first-level list, and for each kind (level, sex, age, constellation) its second-level list.
    /// </summary>
    public class GameMsg_S2C_FindPlayer : GameMsgBase
    {
        public List<SearchItemInfo> m_SearchFirst = new List<SearchItemInfo>();
        public Dictionary<FindFriendNameType, List<SearchItemInfo>> m_DicSearchSecondLevel = new Dictionary<FindFriendNameType, List<SearchItemInfo>>();

        public GameMsg_S2C_FindPlayer() : base(GameMsgType.MSG_S2C_FindPlayerSetting)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Each item is decoded by SearchItemInfo.doDecode in wire order, so the items keep the
            // order the server sent.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                SearchItemInfo info = new SearchItemInfo();
                info.doDecode(DataIn);
                m_SearchFirst.Add(info);
            }
            ushort kinds = DataIn.GetUShort();
            for (int k = 0; k < kinds; ++k)
            {
                // The byte is cast without a check, so a value with no FindFriendNameType member
                // still becomes a key.
                FindFriendNameType kind = (FindFriendNameType)DataIn.GetByte();
                List<SearchItemInfo> list = new List<SearchItemInfo>();
                ushort num = DataIn.GetUShort();
                for (int i = 0; i < num; ++i)
                {
                    SearchItemInfo info = new SearchItemInfo();
                    info.doDecode(DataIn);
                    list.Add(info);
                }
                // Assigning by key means a kind sent twice keeps only its last list. For example,
                // kinds = 2 with the same kind byte both times leaves one entry holding the second
                // list.
                m_DicSearchSecondLevel[kind] = list;
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FindPlayer();
        }
    }
}
