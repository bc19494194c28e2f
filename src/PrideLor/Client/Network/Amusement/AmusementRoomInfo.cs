using System.Collections.Generic;
using PrideLor.Client.Network.CatWalk;

namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// The whole state of an amusement room when we enter it: the room, its guests, which guest
    /// uses which scene item, who holds a pose, and the scene events running.
    /// </summary>
    public class AmusementRoomInfo
    {
        public uint m_RoomID = 0;
        public string m_RoomName = string.Empty;
        public string m_RoomPwd = string.Empty;
        public bool m_HasPwd = false;
        public bool m_IsHost = false;
        public int m_SceneID = 0;
        public byte m_RoomCapacity = 0;
        public byte m_RoomColor = 0;
        public int m_ClothEffectTransformID = 0;
        public bool m_isCatWalk = false;
        public List<AmusementPlayer> m_PlayerList = new List<AmusementPlayer>();
        public List<AmusementEventParam> m_EventList = new List<AmusementEventParam>();

        /// <summary>
        /// Room fields, the guests (ushort count, each AmusementPlayer), then the running events
        /// (ushort count, each its GAME_EVENT byte and body). The device a guest uses and the pose
        /// it holds come with the guest.
        /// </summary>
        public void DoDecode(NetReadBuffer DataIn)
        {
            m_RoomID = DataIn.GetUInt();
            m_RoomName = DataIn.GetPerfixString();
            m_RoomPwd = DataIn.GetPerfixString();
            m_HasPwd = DataIn.GetBool();
            m_IsHost = DataIn.GetBool();
            m_SceneID = DataIn.GetByte();
            m_RoomCapacity = DataIn.GetByte();
            m_RoomColor = DataIn.GetByte();
            m_ClothEffectTransformID = DataIn.GetInt();
            m_PlayerList.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                AmusementPlayer player = new AmusementPlayer();
                player.DoDecode(DataIn);
                m_PlayerList.Add(player);
            }
            m_EventList.Clear();
            count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                AmusementEventParam param = CreateEventParam(DataIn.GetByte());
                if (param == null)
                {
                    break;
                }
                param.DoDecode(DataIn);
                m_EventList.Add(param);
            }
        }

        /// <summary>
        /// The body class of a scene event byte; null for an event without a body.
        /// </summary>
        public static AmusementEventParam CreateEventParam(byte eventId)
        {
            switch (eventId)
            {
                case (byte)GAME_EVENT.EXCAIBUR:
                    return new AmusementEventParam_MerryGoRound();
                case (byte)GAME_EVENT.DANCE_EVENT:
                    return new AmusementEventParam_ExtraExp();
                case (byte)GAME_EVENT.SWING:
                    return new AmusementEventParam_PushSwing();
                case (byte)GAME_EVENT.UNDERSEA_BOAT:
                    return new AmusementEventParam_UnderseaBoat();
            }
            return null;
        }

        /// <summary>
        /// The catwalk back-stage room as the group-amuse messages give it: the device and pose
        /// maps are copied onto the guests.
        /// </summary>
        public static AmusementRoomInfo CreateAmusementRoomInfo(NewAmuseRoomWholeInfo wholeInfo)
        {
            AmusementRoomInfo info = new AmusementRoomInfo();
            info.m_isCatWalk = true;
            if (wholeInfo != null)
            {
                info.m_RoomID = wholeInfo.m_nRoomID;
                info.m_RoomName = wholeInfo.m_strRoomName ?? string.Empty;
                info.m_RoomPwd = wholeInfo.m_strRoomPwd ?? string.Empty;
                info.m_HasPwd = wholeInfo.m_bHasPwd;
                info.m_IsHost = wholeInfo.m_bHost;
                info.m_SceneID = wholeInfo.m_nRoomScene;
                info.m_RoomCapacity = wholeInfo.m_nRoomCapacity;
                if (wholeInfo.m_listPlayers != null)
                {
                    for (int i = 0; i < wholeInfo.m_listPlayers.Count; ++i)
                    {
                        AmusementPlayer player = wholeInfo.m_listPlayers[i];
                        if (player == null)
                        {
                            continue;
                        }
                        short device;
                        if (wholeInfo.m_mapUsingDevice != null && wholeInfo.m_mapUsingDevice.TryGetValue(player.m_RoleId, out device))
                        {
                            player.m_ItemIndex = device;
                        }
                        byte pose;
                        if (wholeInfo.m_mapPosing != null && wholeInfo.m_mapPosing.TryGetValue(player.m_RoleId, out pose))
                        {
                            player.m_PoseAniID = pose;
                        }
                        info.m_PlayerList.Add(player);
                    }
                }
            }
            return info;
        }
    }
}
