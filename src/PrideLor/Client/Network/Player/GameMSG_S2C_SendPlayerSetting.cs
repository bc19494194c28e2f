/*
 * Decodes the server's option settings into a map from a one-byte option to a four-byte value:
 * first a two-byte count, then that many option/value pairs.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Player
{
    /// <summary>
    /// The main player's option settings kept by the server, each option with its value.
    /// </summary>
    public class GameMSG_S2C_SendPlayerSetting : GameMsgBase
    {
        public Dictionary<byte, int> m_Settings = new Dictionary<byte, int>();

        public GameMSG_S2C_SendPlayerSetting() : base(GameMsgType.MSG_S2C_SendPlayerSetting)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                byte option = DataIn.GetByte();
                // Indexer assignment, so a repeated option keeps its last value instead of
                // throwing as Add would.
                m_Settings[option] = DataIn.GetInt();
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_SendPlayerSetting();
        }
    }
}
