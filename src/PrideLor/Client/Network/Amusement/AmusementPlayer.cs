using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Network.Pet;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// One guest of an amusement (or catwalk back-stage) room as the server sends it: who the role
    /// is, where it stands, the device it uses (m_ItemIndex, 0 for none), the pose it holds and the
    /// vehicle seat. The item and gene blocks stay as sub-buffers for building the player.
    /// </summary>
    public class AmusementPlayer
    {
        public uint m_RoleId;
        public string m_RoleName = string.Empty;
        public byte m_RoleSex;
        public byte m_RoleSkin;
        public string m_DanceGroupName = string.Empty;
        public byte m_DanceGroupPos;
        public ushort m_DanceGroupBadge;
        public ushort m_DanceGroupEffect;
        public bool m_IsHost;
        public bool m_IsVIP;
        public ushort m_VIPLevel;
        public byte m_MoveType;
        public float m_fOrient;
        public float m_fPosX;
        public float m_fPosY;
        public float m_fPosZ;
        public ushort m_TransformId;
        public NetReadBuffer m_ItemPacket;
        public NetReadBuffer m_GenePacket;
        public PlayerPet m_PlayerPet;
        public int m_ItemIndex;
        public int m_PoseAniID;
        public uint m_nCurVehicleID;
        public uint m_nCurVehicleOwnerID;
        public int m_nCurVehiclePos;

        /// <summary>
        /// A catwalk member shown in the guest list: only id, name and group position are known.
        /// </summary>
        public static AmusementPlayer CreateFromTShowMemberInfo(TShowMemberInfo memberInfo)
        {
            AmusementPlayer player = new AmusementPlayer();
            if (memberInfo != null)
            {
                player.m_RoleId = memberInfo.nRoleID;
                player.m_RoleName = memberInfo.m_strRoleName ?? string.Empty;
                player.m_DanceGroupPos = memberInfo.m_DanceGroupPos;
            }
            return player;
        }

        /// <summary>
        /// What the avatar is built from. A vehicle is carried only by its owner (driver).
        /// </summary>
        public PrideLor.Client.Common.BriefAttr GetBriefAttr()
        {
            PrideLor.Client.Common.BriefAttr briefAttr = new PrideLor.Client.Common.BriefAttr();
            briefAttr.m_nRoleID = m_RoleId;
            briefAttr.m_strRoleName = m_RoleName;
            briefAttr.m_bIsBoy = m_RoleSex == (byte)Sex_Type.Male;
            briefAttr.m_nSkinColor = m_RoleSkin;
            briefAttr.m_strDanceGroup = m_DanceGroupName;
            briefAttr.m_nDanceGroupPos = m_DanceGroupPos;
            briefAttr.m_nBadgeId = (byte)m_DanceGroupBadge;
            briefAttr.m_nEffectId = (byte)m_DanceGroupEffect;
            briefAttr.m_bIsVIP = m_IsVIP;
            briefAttr.m_nVIPLevel = m_VIPLevel;
            briefAttr.m_nTransformId = m_TransformId;
            briefAttr.m_nVehicleID = m_nCurVehicleOwnerID == m_RoleId ? m_nCurVehicleID : 0;
            briefAttr.m_nVehiclePos = m_nCurVehiclePos;
            return briefAttr;
        }

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_RoleId = DataIn.GetUInt();
            m_RoleName = DataIn.GetPerfixString();
            m_RoleSex = DataIn.GetByte();
            m_RoleSkin = DataIn.GetByte();
            m_DanceGroupName = DataIn.GetPerfixString();
            m_DanceGroupPos = DataIn.GetByte();
            m_DanceGroupBadge = DataIn.GetUShort();
            m_DanceGroupEffect = DataIn.GetUShort();
            m_IsHost = DataIn.GetBool();
            m_IsVIP = DataIn.GetBool();
            m_VIPLevel = DataIn.GetUShort();
            m_MoveType = DataIn.GetByte();
            m_fOrient = DataIn.GetFloat();
            m_fPosX = DataIn.GetFloat();
            m_fPosY = DataIn.GetFloat();
            m_fPosZ = DataIn.GetFloat();
            m_TransformId = DataIn.GetUShort();
            byte[] itemPackMem = DataIn.GetFixLenBytes();
            if (itemPackMem != null)
            {
                m_ItemPacket = new NetReadBuffer(itemPackMem);
            }
            byte[] genePackMem = DataIn.GetFixLenBytes();
            if (genePackMem != null)
            {
                m_GenePacket = new NetReadBuffer(genePackMem);
            }
            // The pet follows only when its flag is set.
            if (DataIn.GetBool())
            {
                m_PlayerPet = new PlayerPet();
                m_PlayerPet.DoDecode(DataIn);
            }
            m_ItemIndex = DataIn.GetInt();
            m_PoseAniID = DataIn.GetInt();
            m_nCurVehicleID = DataIn.GetUInt();
            m_nCurVehicleOwnerID = DataIn.GetUInt();
            m_nCurVehiclePos = DataIn.GetInt();
        }
    }
}
