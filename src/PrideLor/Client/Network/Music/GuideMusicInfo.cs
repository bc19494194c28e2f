/*
 * Decodes a guide entry from the network: a mode byte, then a ushort count, then that many ushort
 * song ids.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Music
{
    public class GuideMusicInfo
    {
        public byte m_Mode;
        public List<ushort> m_ListSongID = new List<ushort>();

        public GuideMusicInfo() { }

        /// <summary>
        /// Ids are appended, so calling Load twice on one object keeps both sets of ids. A count of
        /// zero adds nothing.
        /// </summary>
        public void Load(NetReadBuffer DataIn)
        {
            m_Mode = DataIn.GetByte();
            ushort nNum = DataIn.GetUShort();
            for (ushort i = 0; i < nNum; i++)
            {
                ushort nSongID = (ushort)DataIn.GetUShort();
                m_ListSongID.Add(nSongID);
            }
        }
    }
}
