/*
 * Decodes two lists that follow each other in one body: the worn medals as MedalInfoCardKeys
 * entries, then the int IDs shown on the info card. Each list has its own ushort count, so the
 * second count can only be read after every key entry has been consumed.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// The worn medals, one per kind (MedalInfoCardKeys), then the IDs shown on the info card.
    /// </summary>
    public class GameMsg_S2C_Medal_ActivityInfo : GameMsgBase
    {
        public List<MedalInfoCardKeys> m_listActiveMedals = new List<MedalInfoCardKeys>();
        public List<int> m_listShowIDs = new List<int>();

        public GameMsg_S2C_Medal_ActivityInfo()
            : base(GameMsgType.MSG_S2C_MEDAL_ACT_INFO)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                MedalInfoCardKeys key = new MedalInfoCardKeys();
                key.doDecode(DataIn);
                m_listActiveMedals.Add(key);
            }
            // If the first list ran past the end of the body, this count reads 0 and the show list
            // stays empty.
            ushort nShowCount = DataIn.GetUShort();
            for (int i = 0; i < nShowCount; i++)
            {
                m_listShowIDs.Add(DataIn.GetInt());
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Medal_ActivityInfo();
        }
    }
}
