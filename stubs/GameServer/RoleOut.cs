// Stand-in for the game server: the pieces of a role that several answers write alike, in the order the client's readers take them.
using PrideLor.Client.Network;

namespace GameServer
{
    /// <summary>
    /// A role as the client reads another player in a room or a card, in the pieces those layouts share.
    /// </summary>
    public static class RoleOut
    {
        /// <summary>
        /// How the role looks: its item packet (see GameServer.ItemPacketOf), no genes and no pet.
        /// </summary>
        public static void PutLooks(NetWriteBuffer w, GameServer server, Account account)
        {
            w.PutFixLenBytes(server.ItemPacketOf(account));
            w.PutFixLenBytes(new byte[2]);
            w.PutBool(false);
        }
    }
}
