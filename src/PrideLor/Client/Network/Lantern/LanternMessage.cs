/*
 * Builds and parses the live-room messages for entering a room, fetching hot and audition ranking
 * pages, querying the player's own audition score, and joining or cancelling an audition. Each
 * client-to-server class sets its message type through the base constructor and writes its public
 * fields in doEncode. Each server-to-client class reads its fields in doDecode in the exact order
 * they arrive, and has a static CreateMsg that returns an empty instance. The paged replies read a
 * page number, a total count and a length-prefixed list, then sort that list by place.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network.Lantern;

namespace PrideLor.Client.Network.Lantern
{
    public class GameMsg_S2C_EnterLiveRoomFail : GameMsgBase
    {
        public string mErrorString = string.Empty;

        public GameMsg_S2C_EnterLiveRoomFail()
            : base(GameMsgType.MSG_S2C_EnterLiveRoomFail)
        {
        }
        /// <summary>
        /// The whole payload is one length-prefixed error string, and nothing else is read.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            mErrorString = DataIn.GetPerfixString();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterLiveRoomFail();
        }
    }

    public class GameMsg_C2S_GetLiveRoomHotList : GameMsgBase
    {
        public PrideLor.Client.Common.HotType m_HotType;
        public ushort m_nPage;

        public GameMsg_C2S_GetLiveRoomHotList()
            : base(GameMsgType.MSG_C2S_GetLiveRoomHotList)
        {
        }

        /// <summary>
        /// Writes the hot type cast down to a single byte and then the page number, and the
        /// receiver has to read them in this order.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte((byte)m_HotType);
            DataOut.PutUShort(m_nPage);
            return true;
        }
    }

    public class GameMsg_S2C_GetLiveRoomHotListRes : GameMsgBase
    {
        public ushort m_nCurPage;
        public ushort m_nTotalCount;
        public List<LiveRoomHotInfo> mLiveRoomHotList = new List<LiveRoomHotInfo>();

        public GameMsg_S2C_GetLiveRoomHotListRes()
            : base(GameMsgType.MSG_S2C_GetLiveRoomHotListRes)
        {
        }

        /// <summary>
        /// Clearing first means a reused instance holds only the entries from the latest payload.
        /// The loop count comes from a 16-bit prefix, so 0 gives an empty list and at most 65535
        /// entries are read.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurPage = DataIn.GetUShort();
            m_nTotalCount = DataIn.GetUShort();
            mLiveRoomHotList.Clear();

            ushort len = DataIn.GetUShort();
            for (int i = 0; i < len; ++i)
            {
                LiveRoomHotInfo info = new LiveRoomHotInfo();
                info.doDecode(DataIn);
                mLiveRoomHotList.Add(info);
            }
            // Puts entries in ascending m_Place whatever order the server sent them in, so places
            // 3, 1, 2 come out as 1, 2, 3. List.Sort is not stable, so entries that share a place
            // can end up in either order.
            mLiveRoomHotList.Sort(delegate(LiveRoomHotInfo a, LiveRoomHotInfo b)
            {
                return a.m_Place.CompareTo(b.m_Place);
            });
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetLiveRoomHotListRes();
        }
    }

    /// <summary>
    /// 获取海选排行榜
    /// </summary>
    public class GameMsg_C2S_GetLiveRoomAuditionScoreList : GameMsgBase
    {
        public ushort m_nPage;
        public bool m_bIsFirstOpen;

        public GameMsg_C2S_GetLiveRoomAuditionScoreList()
            : base(GameMsgType.MSG_C2S_GetLiveRoomAuditionScoreList)
        {

        }

        /// <summary>
        /// Writes the page as an unsigned short followed by the first-open flag as a bool.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nPage);
            DataOut.PutBool(m_bIsFirstOpen);
            return true;
        }
    }

    public class GameMsg_S2C_GetLiveRoomAuditionScoreListRes : GameMsgBase
    {
        public ushort m_nCurPage;
        public ushort m_nTotalCount;
        public List<LiveRoomAuditionScoreInfo> mLiveRoomHotList = new List<LiveRoomAuditionScoreInfo>();

        public GameMsg_S2C_GetLiveRoomAuditionScoreListRes()
            : base(GameMsgType.MSG_S2C_GetLiveRoomAuditionScoreListRes)
        {
        }

        /// <summary>
        /// Same layout as the hot-list reply, but each entry is decoded as a
        /// LiveRoomAuditionScoreInfo and stored in the list named mLiveRoomHotList.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurPage = DataIn.GetUShort();
            m_nTotalCount = DataIn.GetUShort();
            mLiveRoomHotList.Clear();

            ushort len = DataIn.GetUShort();
            for (int i = 0; i < len; ++i)
            {
                LiveRoomAuditionScoreInfo info = new LiveRoomAuditionScoreInfo();
                info.doDecode(DataIn);
                mLiveRoomHotList.Add(info);
            }
            mLiveRoomHotList.Sort(delegate(LiveRoomAuditionScoreInfo a, LiveRoomAuditionScoreInfo b)
            {
                return a.m_Place.CompareTo(b.m_Place);
            });
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetLiveRoomAuditionScoreListRes();
        }
    }

    public class GameMsg_C2S_GetMyAuditionScore : GameMsgBase
    {
        public GameMsg_C2S_GetMyAuditionScore()
            : base(GameMsgType.MSG_C2S_GetMyAuditionScore)
        {
        }

        /// <summary>
        /// Sends no body, so the message type set in the constructor is the whole request.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_GetMyAuditionScore : GameMsgBase
    {
        public uint m_Score;
        public int m_Place;
        public int m_ScoreRefreshTime;

        public GameMsg_S2C_GetMyAuditionScore()
            : base(GameMsgType.MSG_S2C_GetMyAuditionScore)
        {
        }

        /// <summary>
        /// The score is read unsigned, while place and refresh time are read as signed ints, in
        /// that order.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Score = DataIn.GetUInt();
            m_Place = DataIn.GetInt();
            m_ScoreRefreshTime = DataIn.GetInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetMyAuditionScore();
        }
    }

    public class GameMsg_C2S_LiveRoomJoinAudition : GameMsgBase
    {
        public byte m_nPhoneOS;

        public GameMsg_C2S_LiveRoomJoinAudition()
            : base(GameMsgType.MSG_C2S_LiveRoomJoinAutition)
        {
        }
        /// <summary>
        /// The single byte is whatever the caller stored in m_nPhoneOS, and it is not checked here.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nPhoneOS);
            return true;
        }
    }

    public class GameMsg_S2C_LiveRoomJoinAutitionFail : GameMsgBase
    {
        public uint m_WaitTime;
        public string m_strError = string.Empty;

        public GameMsg_S2C_LiveRoomJoinAutitionFail()
            : base(GameMsgType.MSG_S2C_LiveRoomJoinAutitionFail)
        {

        }
        /// <summary>
        /// The error string comes before the wait time on the wire, which is the reverse of the
        /// field declarations, so the two reads must stay in this order.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            m_WaitTime = DataIn.GetUInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_LiveRoomJoinAutitionFail();
        }
    }

    public class GameMsg_C2S_LiveRoomCancelAudition : GameMsgBase
    {
        public GameMsg_C2S_LiveRoomCancelAudition()
            : base(GameMsgType.MSG_C2S_LiveRoomCancelAudition)
        {

        }
        /// <summary>
        /// Empty body, so the type alone is the request.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
