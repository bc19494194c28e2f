/*
 * Builds the fairy-land messages exchanged with the server. Client requests write their fields
 * into a NetWriteBuffer in doEncode, and server replies read theirs from a NetReadBuffer in
 * doDecode, in the exact order the fields sit on the wire. Each reply class has a static CreateMsg
 * that returns a fresh instance, so every decode fills a new object. The room-list reply hands
 * each room entry to FairyRoomBrief.doDecode, which takes its bytes from the same buffer before
 * the next entry is read.
 */
using System;
using System.Collections.Generic;

namespace PrideLor.Client.Network.DanceGroup
{
    public class GameMsg_C2S_GetFairyRoomList : GameMsgBase
    {
        public uint m_nPage;
        public byte m_nRoomPerPage;
        public GameMsg_C2S_GetFairyRoomList()
            : base (GameMsgType.MSG_C2S_GetFairyLandRoomList)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The page number goes first as four bytes, then the page size as a single byte (0 to
            // 255).
            DataOut.PutUInt(this.m_nPage);
            DataOut.PutByte(this.m_nRoomPerPage);
            return true;
        }
    }

    public class GameMsg_S2C_GetFairyRoomListRes : GameMsgBase
    {
        public uint m_nCurPage;
        public uint m_nRoomNum;
        public List<FairyRoomBrief> m_RoomInfoList;

        public GameMsg_S2C_GetFairyRoomListRes()
            : base (GameMsgType.MSG_S2C_GetFairyLandRoomListResult)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurPage = DataIn.GetUInt();
            m_nRoomNum = DataIn.GetUInt();
            // The entry count is a separate 16-bit value, read apart from m_nRoomNum, and it alone
            // sets the list length. A count of 0 leaves the list empty but not null.
            UInt16 nRoomCount = DataIn.GetUShort();
            m_RoomInfoList = new List<FairyRoomBrief>();

            for (int i = 0; i < nRoomCount; ++i)
            {
                FairyRoomBrief roomInfo = new FairyRoomBrief();
                roomInfo.doDecode(DataIn);
                m_RoomInfoList.Add(roomInfo);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetFairyRoomListRes();
        }
    }

    public class GameMsg_S2C_FairyResetZero : GameMsgBase
    {
        public GameMsg_S2C_FairyResetZero()
            : base (GameMsgType.MSG_S2C_FairyLandResetZero)
        {

        }

        /// <summary>
        /// The reset notice carries no payload, so nothing is read from DataIn.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyResetZero();
        }
    }

    public class GameMsg_C2S_FairyBugChallenge : GameMsgBase
    {
        public int m_nTime;

        public GameMsg_C2S_FairyBugChallenge() : base(GameMsgType.MSG_C2S_FairyLandBuyChanllengeTimes)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nTime);
            return true;
        }
    }

    public class GameMsg_S2C_FairyBugChallenge : GameMsgBase
    {
        public byte m_Res;
        public int m_nUsedBuyTimes;

        public GameMsg_S2C_FairyBugChallenge() : base(GameMsgType.MSG_S2C_FairyLandBuyChanllengeTimes)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Res = DataIn.GetByte();
            m_nUsedBuyTimes = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyBugChallenge();
        }
    }
}
