/*
 * Incoming page of the player's pets: doDecode reads four int counters, then a ushort-prefixed run
 * of PetBaseInfo records, and finally the unlock flag.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PrideLor.Client.Network.Pet
{
    public class GameMsg_S2C_RequestMyPetListRes : GameMsgBase
    {
        //InComing
        public int m_nCurPage = 0;
        public int m_nPetCount = 0;
        public int m_nGridCount = 0;
        public int m_nEmptyCount = 0;
        public bool m_nCanUnlockGrid = false;
        public List<PetBaseInfo> m_ListPetInfo = new List<PetBaseInfo>(); 

        //OutGoing

        public GameMsg_S2C_RequestMyPetListRes()
            : base(GameMsgType.MSG_S2C_RequestMyPetListRes)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurPage = DataIn.GetInt();
            m_nPetCount = DataIn.GetInt();
            m_nGridCount = DataIn.GetInt();
            m_nEmptyCount = DataIn.GetInt();

            // This count, not m_nPetCount, bounds the loop; a ushort caps one page at 65535
            // records, and a count of 0 leaves the list empty.
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                PetBaseInfo content = new PetBaseInfo();
                content.DoDecode(DataIn);
                m_ListPetInfo.Add(content);
            }

            // The flag comes after the list, so it is read correctly only if every PetBaseInfo has
            // consumed exactly its own fields.
            m_nCanUnlockGrid = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestMyPetListRes();
        }
    }
}
