/*
 * Decodes another player's shown medals: a uint role ID, a ushort count, then that many
 * MedalDisplayInfo entries, each reading its kind byte, ID and prefixed icon string in turn.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// Another player's shown medals: the role ID, a count, then each MedalDisplayInfo.
    /// </summary>
    public class GameMsg_S2C_SyncMedalInfoToOthers : GameMsgBase
    {
        public uint m_nRoleID;
        public List<MedalDisplayInfo> m_listMedalInfo = new List<MedalDisplayInfo>();

        public GameMsg_S2C_SyncMedalInfoToOthers()
            : base(GameMsgType.MSG_S2C_SyncMedalInfoToOthersNew)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Read first as a uint, so the count starts at the fifth byte of the body.
            m_nRoleID = DataIn.GetUInt();
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                MedalDisplayInfo info = new MedalDisplayInfo();
                info.doDecode(DataIn);
                m_listMedalInfo.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncMedalInfoToOthers();
        }
    }
}
