// Stand-in for the game server's vehicles: riding a vehicle of the bag, getting off, inviting roles to its free seats
// and their answers.
using System;
using System.Collections.Generic;
using System.IO;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Vehicle;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Vehicle;

namespace GameServer
{
    /// <summary>
    /// A role rides a vehicle whose item its bag holds, in the scene it asks from (a SceneMove).
    /// The owner sits at place 0; the roles it invites take the free places, as many as the
    /// vehicle table's passengers (the owner counted). Getting off ends the ride for the role, and
    /// for everyone when the owner gets off. Each change goes as a sync (the scene given as an
    /// ENmSceneID) to the roles of the wedding room the owner is in, or else to the riders.
    /// </summary>
    public class VehicleAnswers
    {
        public const ushort Succeeded = 0;
        public const ushort ErrorNoVehicle = 1;
        public const ushort ErrorRideGone = 1;
        public const ushort ErrorFull = 2;

        public class Ride
        {
            public uint m_nOwner;
            public VehicleInfo m_Vehicle;
            public ushort m_nScene;
            public List<uint> m_Riders = new List<uint>();
        }

        private readonly GameServer m_Server;
        private readonly ItemAnswers m_Items;
        private readonly WeddingAnswers m_Weddings;
        private readonly Dictionary<uint, Ride> m_RideOf = new Dictionary<uint, Ride>();
        private VehicleInfoMgr m_Table;

        public VehicleAnswers(GameServer server, ItemAnswers items, WeddingAnswers weddings)
        {
            m_Server = server;
            m_Items = items;
            m_Weddings = weddings;
        }

        public static VehicleAnswers Attach(GameServer server, ItemAnswers items, WeddingAnswers weddings)
        {
            VehicleAnswers vehicles = new VehicleAnswers(server, items, weddings);
            server.Register(GameMsgType.MSG_C2S_RequestUseVehicle, vehicles.OnUseVehicle);
            server.Register(GameMsgType.MSG_C2S_RequestCancelVehicle, vehicles.OnCancelVehicle);
            server.Register(GameMsgType.MSG_C2S_InviteCarpoolVehicle, vehicles.OnInvite);
            server.Register(GameMsgType.MSG_C2S_ReplyCarpoolVehicle, vehicles.OnReply);
            return vehicles;
        }

        /// <summary>
        /// The vehicle table of StaticData/vehicle.bytes (in the item table's folder).
        /// </summary>
        public VehicleInfoMgr Table
        {
            get
            {
                if (m_Table == null)
                {
                    m_Table = new VehicleInfoMgr();
                    string path = Path.Combine(Path.Combine(m_Items.DataFolder, "StaticData"), "vehicle.bytes");
                    XQFileStream file = new XQFileStream();
                    if (File.Exists(path) && file.Open(File.ReadAllBytes(path)))
                    {
                        m_Table.LoadVehicleDataInfo(file);
                    }
                }
                return m_Table;
            }
        }

        /// <summary>
        /// The sync's scene (ENmSceneID) of a scene the client names by SceneMove.
        /// </summary>
        public static ushort SyncScene(ushort sceneMove)
        {
            switch ((SceneMove)sceneMove)
            {
                case SceneMove.WeddingOut:
                    return (ushort)ENmSceneID.E_NMSCENEID_WEDDING;
                case SceneMove.Amusement:
                    return (ushort)ENmSceneID.E_NMSCENEID_AMUSEMENT;
                case SceneMove.WaitingRoom:
                    return (ushort)ENmSceneID.E_NMSCENEID_ROOM;
                case SceneMove.CeremonyOut:
                    return (ushort)ENmSceneID.E_NMSCENEID_HALLBACK;
                default:
                    return (ushort)ENmSceneID.E_NMSCENEID_NONE;
            }
        }

        /// <summary>
        /// The role's place on the ride (or off it: no ride) told to the ride's scene.
        /// </summary>
        private void Sync(Ride ride, uint roleId, bool on)
        {
            List<uint> to = new List<uint>(ride.m_Riders);
            to.Add(roleId);
            if (ride.m_nScene == (ushort)SceneMove.WeddingOut)
            {
                to.AddRange(m_Weddings.PlayersWith(ride.m_nOwner).ConvertAll(a => a.m_Role.m_nRoleID));
            }
            GameMsgBase msg = new GameServer.BodyOut(GameMsgType.MSG_S2C_SYNC_HorseDataNew, w =>
            {
                w.PutUInt(roleId);
                w.PutUInt(on ? ride.m_nOwner : 0);
                w.PutUInt(on ? ride.m_Vehicle.m_nVehicleID : 0);
                w.PutInt(on ? ride.m_Riders.IndexOf(roleId) : 0);
                w.PutUShort(SyncScene(ride.m_nScene));
            });
            m_Server.SendToRoles(new HashSet<uint>(to), 0, msg);
        }

        private void GetOff(uint roleId)
        {
            Ride ride;
            if (!m_RideOf.TryGetValue(roleId, out ride))
            {
                return;
            }
            List<uint> off = ride.m_nOwner == roleId ? new List<uint>(ride.m_Riders) : new List<uint>() { roleId };
            off.Reverse();
            foreach (uint id in off)
            {
                Sync(ride, id, false);
                ride.m_Riders.Remove(id);
                m_RideOf.Remove(id);
            }
        }

        /// <summary>
        /// The vehicle's item and the scene: the role rides its own vehicle (leaving a ride it was on).
        /// </summary>
        private void OnUseVehicle(Session session, GameMsgType msgType, byte[] body)
        {
            NetReadBuffer r = new NetReadBuffer(body);
            uint itemType = r.GetUInt();
            ushort scene = r.GetUShort();
            Role role = session.Role;
            if (r.ReadError || role == null)
            {
                return;
            }
            VehicleInfo vehicle = Table.GetVehicleInfoByItemType(itemType);
            ushort error = vehicle == null || ActivityAnswers.CountItem(m_Items, session, itemType) == 0 ? ErrorNoVehicle : Succeeded;
            if (error == Succeeded)
            {
                GetOff(role.m_nRoleID);
                Ride ride = new Ride() { m_nOwner = role.m_nRoleID, m_Vehicle = vehicle, m_nScene = scene };
                ride.m_Riders.Add(role.m_nRoleID);
                m_RideOf[role.m_nRoleID] = ride;
                Sync(ride, role.m_nRoleID, true);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestUseVehicleRes, w => w.PutUShort(error)));
        }

        private void OnCancelVehicle(Session session, GameMsgType msgType, byte[] body)
        {
            Role role = session.Role;
            if (role == null)
            {
                return;
            }
            ushort error = m_RideOf.ContainsKey(role.m_nRoleID) ? Succeeded : ErrorNoVehicle;
            GetOff(role.m_nRoleID);
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_RequestCancelVehicleRes, w => w.PutUShort(error)));
        }

        /// <summary>
        /// The roles invited to the free places of the asker's own ride, then the scene: each
        /// online one hears the invitation.
        /// </summary>
        private void OnInvite(Session session, GameMsgType msgType, byte[] body)
        {
            NetReadBuffer r = new NetReadBuffer(body);
            ushort count = r.GetUShort();
            List<uint> invited = new List<uint>();
            for (int i = 0; i < count && !r.ReadError; i++)
            {
                invited.Add(r.GetUInt());
            }
            ushort scene = r.GetUShort();
            Role role = session.Role;
            if (r.ReadError || role == null)
            {
                return;
            }
            Ride ride;
            bool own = m_RideOf.TryGetValue(role.m_nRoleID, out ride) && ride.m_nOwner == role.m_nRoleID;
            ushort error = !own ? ErrorNoVehicle : ride.m_Riders.Count >= ride.m_Vehicle.m_nMaxPassenger ? ErrorFull : Succeeded;
            if (error == Succeeded)
            {
                m_Server.SendToRoles(invited, role.m_nRoleID, new GameServer.BodyOut(GameMsgType.MSG_S2C_ReceiveCarpoolVehicle, w =>
                {
                    w.PutUInt(ride.m_Vehicle.m_nVehicleID);
                    w.PutUInt(role.m_nRoleID);
                    w.PutString(role.m_strName);
                    w.PutUShort(scene);
                }));
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_InviteCarpoolVehicleRes, w => w.PutUShort(error)));
        }

        /// <summary>
        /// Accepted, the invited role takes a free place of the inviter's ride, if it is still that
        /// vehicle's; a refusal changes nothing.
        /// </summary>
        private void OnReply(Session session, GameMsgType msgType, byte[] body)
        {
            NetReadBuffer r = new NetReadBuffer(body);
            bool accept = r.GetBool();
            uint vehicleId = r.GetUInt();
            uint inviter = r.GetUInt();
            r.GetUShort();
            Role role = session.Role;
            if (r.ReadError || role == null || !accept)
            {
                return;
            }
            Ride ride;
            ushort error = !m_RideOf.TryGetValue(inviter, out ride) || ride.m_nOwner != inviter || ride.m_Vehicle.m_nVehicleID != vehicleId ? ErrorRideGone
                : ride.m_Riders.Count >= ride.m_Vehicle.m_nMaxPassenger ? ErrorFull : Succeeded;
            if (error == Succeeded)
            {
                GetOff(role.m_nRoleID);
                ride.m_Riders.Add(role.m_nRoleID);
                m_RideOf[role.m_nRoleID] = ride;
                Sync(ride, role.m_nRoleID, true);
            }
            session.Send(new GameServer.BodyOut(GameMsgType.MSG_S2C_ReplyCarpoolVehicleRes, w => w.PutUShort(error)));
        }
    }
}
