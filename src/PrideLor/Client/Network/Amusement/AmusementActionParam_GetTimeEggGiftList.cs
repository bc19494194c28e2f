/*
 * Amusement action parameters for time-egg gifts. GetTimeEggGiftList sends nothing and decodes the
 * server's gift ids, desire ids and rebate; TimeEggData.SerilaizeGift then copies that result into
 * the static cache. CommitTimeEggInfo sends words plus a counted list of PeddleGood items, and
 * reads back only a role id.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Mall;

namespace PrideLor.Client.Network.Amusement
{
    public class AmusementActionParam_GetTimeEggGiftList : AmusementActionParam
    {
        public override byte ActionType
        {
            get { return (byte)AmusementActionType.GetTimeEggGiftList; }
        }

        public List<UInt32> m_listGift = new List<UInt32>();
        public List<UInt32> m_listDesire = new List<UInt32>();
        public UInt32 m_Rebate = 0;
        public override void DoDecode(NetReadBuffer DataIn)
        {
            // The wire order is fixed: ushort count, that many uint gift ids, ushort count, that
            // many desire ids, then the uint rebate. Both lists are cleared so that decoding into
            // the same object again does not pile up old ids.
            UInt16 numGift = DataIn.GetUShort();
            m_listGift.Clear();
            for (int i = 0; i < numGift; i++)
            {
                m_listGift.Add(DataIn.GetUInt());
            }
            UInt16 numDesire = DataIn.GetUShort();
            m_listDesire.Clear();
            for (int i = 0; i < numDesire; i++)
            {
                m_listDesire.Add(DataIn.GetUInt());
            }
            m_Rebate = DataIn.GetUInt();
        }
       
        public override void DoEncode(NetWriteBuffer DataOut)
        {
            
        }
    }

    public class AmusementActionParam_CommitTimeEggInfo : AmusementActionParam
    {
        public override byte ActionType
        {
            get { return (byte)AmusementActionType.CommitTimeEggInfo; }
        }

        public UInt32 m_nRoleID;
        public string m_strWords = string.Empty;

        public List<PeddleGood> m_PeddleGoodList = new List<PeddleGood>();

        public override void DoDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
        }

        /// <summary>
        /// Sends the words first, then a ushort count, then each good's own encoding. m_nRoleID is
        /// only ever decoded, never sent.
        /// </summary>
        public override void DoEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strWords);

            DataOut.PutUShort((ushort)m_PeddleGoodList.Count);
            for (int i = 0; i < m_PeddleGoodList.Count; i++)
            {
                m_PeddleGoodList[i].doEncode(DataOut);
            }
        }
    }
}
