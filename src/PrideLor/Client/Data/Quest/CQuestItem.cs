/*
 * Holds one quest item requirement, made of an item id, a required quantity and a valid time,
 * which ReadDoc fills from a binary stream.
 */
using System;
using PrideLor.Client.Common;
namespace PrideLor.Client.Data.Quest
{
    public class CQuestItem
    {
        private System.UInt32 m_nItemID;		// ID
        private System.UInt16 m_nQuantityRequired;		// 需要数量
        private System.Int32 m_nValidTime;		// 使用时限（秒）
        public CQuestItem()
        {
        }
        public System.UInt32 ItemID
        {
            get { return m_nItemID; }
            set { m_nItemID = value; }

        }
        public System.UInt16 QuantityRequired
        {
            get { return m_nQuantityRequired; }
            set { m_nQuantityRequired = value; }

        }
        public System.Int32 ValidTime
        {
            get { return m_nValidTime; }
            set { m_nValidTime = value; }

        }
		/// <summary>
		/// Reads a uint id, a ushort quantity and an int time in that order, which must match the
		/// record layout in the stream.
		/// </summary>
		public void ReadDoc(ref XQFileStream pfs)
		{
            pfs.ReadUInt(ref m_nItemID);
            pfs.ReadUShort(ref m_nQuantityRequired);
            pfs.ReadInt(ref m_nValidTime);
		} 
    }
}
