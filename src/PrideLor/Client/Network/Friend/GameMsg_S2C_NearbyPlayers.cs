/*
 * Decodes the echoed request type and then a ushort-counted list of NearbyPlayer entries, each
 * filled by its own doDecode in wire order.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// The players near the own position, for the request type echoed in m_LBSGetInfoType.
    /// </summary>
    public class GameMsg_S2C_NearbyPlayers : GameMsgBase
    {
        public byte m_LBSGetInfoType;
        public List<NearbyPlayer> m_NearbyPlayers = new List<NearbyPlayer>();

        public GameMsg_S2C_NearbyPlayers() : base(GameMsgType.MSG_S2C_NearbyPlayers)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_LBSGetInfoType = DataIn.GetByte();
            ushort count = DataIn.GetUShort();
            // A new list sized to the count replaces the old one, so each decode leaves only this
            // reply's players. A count of 0 gives an empty list.
            m_NearbyPlayers = new List<NearbyPlayer>(count);
            for (int i = 0; i < count; ++i)
            {
                NearbyPlayer player = new NearbyPlayer();
                player.doDecode(DataIn);
                // Entries are added in the order received, so any ordering, such as by distance,
                // is whatever the server sent.
                m_NearbyPlayers.Add(player);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NearbyPlayers();
        }
    }
}
