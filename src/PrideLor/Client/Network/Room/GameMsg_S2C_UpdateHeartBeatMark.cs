/*
 * Decodes a ushort count and then that many HeartBeatMarkInfo entries, each decoding itself from
 * the same buffer in turn.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The sweet values of the heart-beat teams.
    /// </summary>
    public class GameMsg_S2C_UpdateHeartBeatMark : GameMsgBase
    {
        public List<HeartBeatMarkInfo> m_listMark = new List<HeartBeatMarkInfo>();

        public GameMsg_S2C_UpdateHeartBeatMark() : base(GameMsgType.MSG_S2C_UpdateSweetValue)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Each entry reads its own fields, so where the buffer stands after the loop depends
            // on HeartBeatMarkInfo.doDecode. A count of 0 leaves m_listMark as it was.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                HeartBeatMarkInfo info = new HeartBeatMarkInfo();
                info.doDecode(DataIn);
                m_listMark.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateHeartBeatMark();
        }
    }
}
