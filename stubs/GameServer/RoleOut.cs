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

        /// <summary>
        /// The head of a player in a room as AmusementPlayer, StudioMsgPlayer and WeddingRoomPlayer read it: id, name,
        /// sex and skin, with no dance group (name, position, badge, effect).
        /// </summary>
        public static void PutHead(NetWriteBuffer w, Role role)
        {
            w.PutUInt(role.m_nRoleID);
            w.PutString(role.m_strName);
            w.PutByte(role.m_nSex);
            w.PutByte(role.m_nSkin);
            w.PutString(string.Empty);
            w.PutByte(0);
            w.PutUShort(0);
            w.PutUShort(0);
        }

        /// <summary>
        /// One player as AmusementPlayer.DoDecode reads it: at the origin, with its looks, device and
        /// pose, and no vehicle.
        /// </summary>
        public static void PutAmusementPlayer(NetWriteBuffer w, GameServer server, Role role, Account account, bool host, int device, int pose)
        {
            PutHead(w, role);
            w.PutBool(host);
            w.PutBool(false);
            w.PutUShort(0);
            w.PutByte(0);
            w.PutFloat(0f);
            w.PutFloat(0f);
            w.PutFloat(0f);
            w.PutFloat(0f);
            w.PutUShort(0);
            PutLooks(w, server, account);
            w.PutInt(device);
            w.PutInt(pose);
            w.PutUInt(0);
            w.PutUInt(0);
            w.PutInt(0);
        }
    }
}
