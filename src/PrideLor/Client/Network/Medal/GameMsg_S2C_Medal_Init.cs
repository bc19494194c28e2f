/*
 * Decodes the medal state sent after login in wire order: a ushort count of worn medals, each read
 * by MedalInfoCardKeys, then a ushort count of shown int IDs, then the waiting-goal flag.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// Sent after login: the worn medals and the shown IDs as in Medal_ActivityInfo, then whether a finished goal waits to be claimed.
    /// </summary>
    public class GameMsg_S2C_Medal_Init : GameMsgBase
    {
        public List<MedalInfoCardKeys> m_listActiveMedals = new List<MedalInfoCardKeys>();
        public List<int> m_listShowIDs = new List<int>();
        public bool m_bHasFinished;

        public GameMsg_S2C_Medal_Init()
            : base(GameMsgType.MSG_S2C_MEDAL_INIT)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A count of 0 leaves the worn list empty; each entry reads a byte kind, then an int
            // ID.
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                MedalInfoCardKeys key = new MedalInfoCardKeys();
                key.doDecode(DataIn);
                m_listActiveMedals.Add(key);
            }
            // This count sits right after the last worn entry, so the worn loop must read every
            // entry first or all later fields shift.
            ushort nShowCount = DataIn.GetUShort();
            for (int i = 0; i < nShowCount; i++)
            {
                m_listShowIDs.Add(DataIn.GetInt());
            }
            m_bHasFinished = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Medal_Init();
        }
    }
}
