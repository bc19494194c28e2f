/*
 * Holds one item animation record, which Load fills from a binary stream in a fixed order: a uint
 * type, a move-state byte, then three strings, each after a ushort length.
 */
using UnityEngine;
using System;
using PrideLor.Client.Common;
namespace PrideLor.Client.Data.Item
{
    public class CItemAniInfo
    {
        public uint m_nType;

        public byte m_MoveState;

        public string m_strPlayerIdleAni;
        public string m_strPlayerMoveAni;
        public string m_strWingMoveAni;

        public CItemAniInfo()
        {
        }

        public bool Load(ref XQFileStream file)
        {
            file.ReadUInt(ref m_nType);

            file.ReadByte(ref m_MoveState);
            
            // strlen is reused for all three strings; each ReadUShort overwrites it before the
            // matching ReadString, so the reads must stay paired.
            UInt16 strlen = 0;
            file.ReadUShort(ref strlen);
            file.ReadString(ref m_strPlayerIdleAni, strlen);

            file.ReadUShort(ref strlen);
            file.ReadString(ref m_strPlayerMoveAni, strlen);

            file.ReadUShort(ref strlen);
            file.ReadString(ref m_strWingMoveAni, strlen);

            return true;
        }
    }
}
