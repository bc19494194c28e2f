/*
 * Decodes the medal handbook into m_listLibraryInfo by reading a ushort count and then that many
 * MedalLibraryInfo entries from the same buffer.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// The medal handbook: a count, then each MedalLibraryInfo.
    /// </summary>
    public class GameMsg_S2C_MedalHandBook : GameMsgBase
    {
        public List<MedalLibraryInfo> m_listLibraryInfo = new List<MedalLibraryInfo>();

        public GameMsg_S2C_MedalHandBook()
            : base(GameMsgType.MSG_S2C_MEDAL_HANDBOOK)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The count allows up to 65535 entries. If the buffer runs out partway, the loop still
            // creates the remaining entries, but they hold 0 values because every later read gives
            // its default.
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                MedalLibraryInfo info = new MedalLibraryInfo();
                info.doDecode(DataIn);
                m_listLibraryInfo.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MedalHandBook();
        }
    }
}
