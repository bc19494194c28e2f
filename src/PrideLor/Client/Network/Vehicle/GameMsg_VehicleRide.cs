using System.Collections.Generic;

namespace PrideLor.Client.Network.Vehicle
{
    /// <summary>
    /// Calls the vehicle of an item in the bag, in the given scene.
    /// </summary>
    public class GameMsg_C2S_RequestUseVehicle : GameMsgBase
    {
        public uint m_nVehicleItemID;
        public ushort m_nSceneID;

        public GameMsg_C2S_RequestUseVehicle() : base(GameMsgType.MSG_C2S_RequestUseVehicle)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nVehicleItemID);
            DataOut.PutUShort(m_nSceneID);
            return true;
        }
    }

    /// <summary>
    /// Result of a call: 0 is success, any other value names the tip "Vehicle_UseVehicleRes_" + value.
    /// </summary>
    public class GameMsg_S2C_RequestUseVehicleRes : GameMsgBase
    {
        public ushort m_nErrorType;

        public GameMsg_S2C_RequestUseVehicleRes() : base(GameMsgType.MSG_S2C_RequestUseVehicleRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestUseVehicleRes();
        }
    }

    /// <summary>
    /// Recalls the own vehicle, or leaves the vehicle ridden as a passenger, in the given scene.
    /// </summary>
    public class GameMsg_C2S_RequestCancelVehicle : GameMsgBase
    {
        public ushort m_nSceneID;

        public GameMsg_C2S_RequestCancelVehicle() : base(GameMsgType.MSG_C2S_RequestCancelVehicle)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nSceneID);
            return true;
        }
    }

    /// <summary>
    /// Result of a recall or leave: 0 is success.
    /// </summary>
    public class GameMsg_S2C_RequestCancelVehicleRes : GameMsgBase
    {
        public ushort m_nErrorType;

        public GameMsg_S2C_RequestCancelVehicleRes() : base(GameMsgType.MSG_S2C_RequestCancelVehicleRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestCancelVehicleRes();
        }
    }

    /// <summary>
    /// Invites the listed roles to share the own vehicle in the given scene.
    /// </summary>
    public class GameMsg_C2S_InviteCarpoolVehicle : GameMsgBase
    {
        public List<uint> m_ListRoleID = new List<uint>();
        public ushort m_nSceneID;

        public GameMsg_C2S_InviteCarpoolVehicle() : base(GameMsgType.MSG_C2S_InviteCarpoolVehicle)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            ushort count = (ushort)(m_ListRoleID != null ? m_ListRoleID.Count : 0);
            DataOut.PutUShort(count);
            for (int i = 0; i < count; ++i)
            {
                DataOut.PutUInt(m_ListRoleID[i]);
            }
            DataOut.PutUShort(m_nSceneID);
            return true;
        }
    }

    /// <summary>
    /// Result of an invite: 0 is success.
    /// </summary>
    public class GameMsg_S2C_InviteCarpoolVehicleRes : GameMsgBase
    {
        public ushort m_nErrorType;

        public GameMsg_S2C_InviteCarpoolVehicleRes() : base(GameMsgType.MSG_S2C_InviteCarpoolVehicleRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InviteCarpoolVehicleRes();
        }
    }

    /// <summary>
    /// A role gets on or off a vehicle: owner and vehicle 0 mean off, else the role rides the
    /// owner's vehicle at the given seat.
    /// </summary>
    public class GameMsg_S2C_SyncPlayerVehicleState : GameMsgBase
    {
        public uint m_nRoleID;
        public uint m_nOwnerID;
        public uint m_nVehicleID;
        public int m_nVehiclePos;
        public ushort m_nSceneID;

        public GameMsg_S2C_SyncPlayerVehicleState() : base(GameMsgType.MSG_S2C_SYNC_HorseDataNew)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nOwnerID = DataIn.GetUInt();
            m_nVehicleID = DataIn.GetUInt();
            m_nVehiclePos = DataIn.GetInt();
            m_nSceneID = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncPlayerVehicleState();
        }
    }
}
