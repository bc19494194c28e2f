/*
 * Decodes a ushort count followed by that many pairs of role id and team byte into a dictionary
 * keyed by role id.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// The partner choice of a heart-beat match is over: the team each dancer joined.
    /// </summary>
    public class GameMsg_S2C_EndToSelectPartner : GameMsgBase
    {
        public Dictionary<uint, byte> m_RoleTeams = new Dictionary<uint, byte>();

        public GameMsg_S2C_EndToSelectPartner() : base(GameMsgType.MSG_S2C_EndToSelectPartner)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                uint roleID = DataIn.GetUInt();
                // Uses indexer assignment rather than Add, so a role id sent twice keeps the last
                // team byte instead of throwing.
                m_RoleTeams[roleID] = DataIn.GetByte();
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EndToSelectPartner();
        }
    }
}
