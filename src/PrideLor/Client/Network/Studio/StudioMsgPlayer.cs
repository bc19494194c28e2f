/*
 * Holds one player record from a studio message and converts it to a BriefAttr. DoDecode reads the
 * fields in wire order and wraps the item and gene blobs in their own NetReadBuffer objects. It
 * then reads an optional pet and a counted medal list. GetBriefAttr copies a subset of the decoded
 * values into a new BriefAttr.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Studio
{
    public class StudioMsgPlayer
    {
        public uint m_nRoleId;
        public string m_strRoleName = string.Empty;
        public byte m_nRoleSex;
        public byte m_nRoleSkin;
        public string m_strDanceGroupName = string.Empty;
        public byte m_nDanceGroupPos;
        public ushort m_nDanceGroupBadge;
        public ushort m_nDanceGroupEffect;
        public bool m_bHost;
        public byte m_nPos;
        public byte m_State;
        public bool m_bIsVip;
        public ushort m_VipLevel;
        public ushort m_nTransformId;
        public NetReadBuffer m_ItemPacket;
        public NetReadBuffer m_GenePacket;
        public PrideLor.Client.Network.Pet.PlayerPet m_PlayerPet;
        public List<PrideLor.Client.Network.Medal.MedalDisplayInfo> m_listMedalInfo = new List<Medal.MedalDisplayInfo>();

        public StudioMsgPlayer()
        {
        }

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_nRoleId = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
            m_nRoleSex = DataIn.GetByte();
            m_nRoleSkin = DataIn.GetByte();
            m_strDanceGroupName = DataIn.GetPerfixString();
            m_nDanceGroupPos = DataIn.GetByte();
            m_nDanceGroupBadge = DataIn.GetUShort();
            m_nDanceGroupEffect = DataIn.GetUShort();
            m_bHost = DataIn.GetBool();
            m_State = DataIn.GetByte();
            m_bIsVip = DataIn.GetBool();
            m_VipLevel = DataIn.GetUShort();
            m_nTransformId = DataIn.GetUShort();
            // When GetFixLenBytes returns null, m_ItemPacket is not assigned, and the gene buffer
            // below works the same way, so either can still be null after decoding.
            byte[] bufItem = DataIn.GetFixLenBytes();
            if (bufItem != null)
                m_ItemPacket = new NetReadBuffer(bufItem);
            byte[] bufGene = DataIn.GetFixLenBytes();
            if (bufGene != null)
                m_GenePacket = new NetReadBuffer(bufGene);

            // A bool prefix says whether a pet record follows. When it is false, no pet bytes are
            // read and m_PlayerPet is not assigned.
            if (DataIn.GetBool())
            {
                m_PlayerPet = new Network.Pet.PlayerPet();
                m_PlayerPet.DoDecode(DataIn);
            }
            // Medals are appended without clearing the list, so decoding into the same instance
            // twice keeps the earlier medals as well.
            ushort medalSize = DataIn.GetUShort();
            for (int i = 0; i < medalSize; ++i)
            {
                Medal.MedalDisplayInfo medalInfo = new Medal.MedalDisplayInfo();
                medalInfo.doDecode(DataIn);
                m_listMedalInfo.Add(medalInfo);
            }
        }

        /// <summary>
        /// m_bIsBoy is true only when the sex byte equals Sex_Type.Male. Badge and effect ids are
        /// cast from ushort to byte, keeping only the low 8 bits, so a badge of 300 becomes 44.
        /// </summary>
        public Common.BriefAttr GetBriefAttr()
        {
            return new Common.BriefAttr()
            {
                m_nRoleID = m_nRoleId,
                m_strRoleName = m_strRoleName,
                m_bIsBoy = m_nRoleSex == (byte)Sex_Type.Male ? true : false,
                m_nSkinColor = m_nRoleSkin,
                m_strDanceGroup = m_strDanceGroupName,
                m_nDanceGroupPos = m_nDanceGroupPos,
                m_nBadgeId = (byte)m_nDanceGroupBadge,
                m_nEffectId = (byte)m_nDanceGroupEffect,
                m_bIsVIP = m_bIsVip,
                m_nVIPLevel = m_VipLevel,
                m_nTransformId = m_nTransformId,
            };
        }
    }
}
