/*
 * Holds one cooldown entry, a ushort type and an int duration, read in that order by doDecode.
 * Clone builds a separate instance carrying the same two values.
 */
using System;
using PrideLor.Client.Network;
namespace PrideLor.Client.Network.Item
{
    public class CoolDownInfo
    {
        public ushort m_nType;
        public Int32  m_nDuration;

        public CoolDownInfo() { }

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nType      = DataIn.GetUShort();
            m_nDuration  = DataIn.GetInt();
        }

        /// <summary>
        /// Both fields are value types, so the copy shares nothing with the original.
        /// </summary>
        public CoolDownInfo Clone()
        {
            CoolDownInfo c = new CoolDownInfo();
            c.m_nType = m_nType;
            c.m_nDuration = m_nDuration;
            return c;
        }
    }
}
