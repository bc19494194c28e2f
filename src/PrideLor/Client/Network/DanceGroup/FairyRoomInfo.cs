/*
 * Decodes fairy-land room summaries, each with its player list, and tells whether a room has space
 * left.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideLor.Client.Network.DanceGroup
{
    public class FairyRoomBrief
    {
        public UInt32 m_nRoomId;
        public bool m_HasStart;
        public byte m_nRoomCapacity;
        public List<FairyRoomPlayerBrief> m_PlayerList;

        public bool IsFull
        {
            get
            {
                // A room whose player list was never decoded counts as full.
                if (null == m_PlayerList)
                    return true;

                // A room is full once the player count reaches capacity. With capacity 4, three
                // players leave it open and four make it full; capacity 0 is always full.
                return !(m_PlayerList.Count < this.m_nRoomCapacity);
            }
        }

        public void doDecode(NetReadBuffer DataIn)
        {
            this.m_nRoomId   = DataIn.GetUInt();
            this.m_HasStart  = DataIn.GetBool();
            this.m_nRoomCapacity = DataIn.GetByte();
            // This is the player count on the wire; that many FairyRoomPlayerBrief entries follow,
            // each read in turn from the same buffer.
            UInt16 n         = DataIn.GetUShort();
            this.m_PlayerList= new List<FairyRoomPlayerBrief>();

            for (int i = 0; i < n; ++i)
            {
                FairyRoomPlayerBrief brief = new FairyRoomPlayerBrief();
                brief.doDecode(DataIn);
                m_PlayerList.Add(brief);
            }
        }
    }

    public class FairyRoomPlayerBrief
    {
        public string  m_StrRoleName;
        public UInt16  m_nLevel;
        public byte    m_nVipLevel;
        public bool    m_IsVip;

        public void doDecode(NetReadBuffer DataIn)
        {
            this.m_StrRoleName  = DataIn.GetPerfixString();
            this.m_nLevel       = DataIn.GetUShort();
            this.m_nVipLevel    = DataIn.GetByte();
            this.m_IsVip        = DataIn.GetBool();
        }
    }
}
