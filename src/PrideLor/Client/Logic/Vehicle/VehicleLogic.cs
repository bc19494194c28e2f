/*
 * Receives the server's vehicle state sync message and hands it to VehicleData. RegistNetMessage
 * binds that message type to OnSyncVehicleState. The handler treats a nonzero owner and vehicle as
 * boarding, and anything else as a dismount that also updates the rider map.
 */
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Network.Vehicle;

namespace PrideLor.Client.Logic.Vehicle
{
    public class VehicleLogic : BaseLogic
    {
        public VehicleLogic(NetMsgObserver netObserver)
            : base(netObserver)
        { 
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SYNC_HorseDataNew, OnSyncVehicleState);
        }

        public static VehicleLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new VehicleLogic(netObserver);
        }

        private void OnSyncVehicleState(GameMsgBase msg)
        {
            GameMsg_S2C_SyncPlayerVehicleState response = msg as GameMsg_S2C_SyncPlayerVehicleState;
            if (response == null)
            {
                return;
            }
            else
            {
                // A zero owner or a zero vehicle ID means the role is getting off, whichever of
                // the two is zero.
                if (response.m_nOwnerID != 0
                    && response.m_nVehicleID != 0)
                {
                    VehicleData.PlayerOnVehicle(response.m_nRoleID, response.m_nOwnerID, response.m_nVehicleID, response.m_nVehiclePos, response.m_nSceneID);
                }
                else
                {
                    // checkDic is true here so the rider map follows the server; a dismounting
                    // owner also dismounts everyone on its vehicle.
                    VehicleData.PlayerOffVehicle(response.m_nRoleID, response.m_nSceneID, true);
                }
            }
        }
    }
}
