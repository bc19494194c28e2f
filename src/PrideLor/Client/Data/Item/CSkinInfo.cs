/*
 * Holds one skin record, which Load fills from a binary stream: a uint type, a name after a ushort
 * length, then colour bytes in R, G, B, A order.
 */
using UnityEngine;
using System;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Item
{
    public class CSkinInfo
    {
        public uint m_nType;
        public string m_strName;
        public byte m_nR;
        public byte m_nG;
        public byte m_nB;
        public byte m_nA;

        public CSkinInfo()
        { }

        public bool Load(ref XQFileStream file)
        {
            file.ReadUInt(ref m_nType);

            UInt16 strlen = 0;
            file.ReadUShort(ref strlen);
            file.ReadString(ref m_strName, strlen);
            // The four channel bytes must keep this order to match the stream layout.
            file.ReadByte(ref m_nR);
            file.ReadByte(ref m_nG);
            file.ReadByte(ref m_nB);
            file.ReadByte(ref m_nA);

            return true;
        }
    }
}
