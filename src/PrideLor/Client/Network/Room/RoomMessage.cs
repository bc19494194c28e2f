/*
 * Encodes client requests and decodes server replies for the live room: player and audience
 * arrivals, leaving and closing, default-cloth state, score ranking pages, dancer assignment,
 * voting and audition score sync. Requests write their fields in doEncode, and replies read them
 * in wire order in doDecode and offer a static CreateMsg that returns an empty instance. Arrival
 * and dancer-update replies turn both player and audience records into RoomPlayerInfo objects.
 * They clear m_bIsHost on these objects, and for audience records they also set role type 2.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// One row of a live-room score page. It holds a name, a one-byte place and grade, an unsigned
    /// mark and experience, then six signed judgement counters.
    /// </summary>
    public class LiveRoomScoreInfo
    {
        public string m_RoleName = string.Empty;
        public byte m_Place;
        public byte m_Grade;
        public uint m_Mark;
        public uint m_Exp;
        public int m_PerfectCount;
        public int m_CoolCount;
        public int m_GoodCount;
        public int m_Bad;
        public int m_Miss;
        public int m_Special;

        public LiveRoomScoreInfo()
        {

        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_RoleName = DataIn.GetPerfixString();
            m_Place = DataIn.GetByte();
            m_Grade = DataIn.GetByte();
            m_Mark = DataIn.GetUInt();
            m_Exp = DataIn.GetUInt();

            // The six counters are read in the order perfect, cool, good, bad, miss, special.
            // Changing this order would shift every later value in this row and in all the rows
            // after it.
            m_PerfectCount = DataIn.GetInt();
            m_CoolCount = DataIn.GetInt();
            m_GoodCount = DataIn.GetInt();
            m_Bad = DataIn.GetInt();
            m_Miss = DataIn.GetInt();
            m_Special = DataIn.GetInt();
            return true;
        }
    }
    /// <summary>
    /// 进入直播间时，有新玩家进入时
    /// </summary>
    public class GameMsg_S2C_LiveRoomEnterPlayer : GameMsgBase
    {
        public RoomPlayerInfo m_PlayerInfo = new RoomPlayerInfo();

        public GameMsg_S2C_LiveRoomEnterPlayer()
            : base(GameMsgType.MSG_S2C_LiveRoomEnterPlayer)
        {
        }

        /// <summary>
        /// RoomPlayerInfo decodes the shared player record first, then the role type decides the
        /// fix-up. Type 3 keeps its host flag and gets "GM:" put before its name, so "abc" becomes
        /// "GM:abc". Any other type has m_bIsHost forced to false.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_PlayerInfo.doDecode(DataIn);

            // 如果是GM的话
            if (m_PlayerInfo.m_nRoleType != 3)
                m_PlayerInfo.m_bIsHost = false;
            else
                m_PlayerInfo.m_strRoleName = "GM:" + m_PlayerInfo.m_strRoleName;

            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_LiveRoomEnterPlayer();
        }
    }

    /// <summary>
    /// 进入直播间时，有新观众进入时
    /// </summary>
    public class GameMsg_S2C_LiveRoomEnterAudience : GameMsgBase
    {
        public RoomPlayerInfo m_PlayerInfo = new RoomPlayerInfo();

        public GameMsg_S2C_LiveRoomEnterAudience() : base(GameMsgType.MSG_S2C_LiveRoomEnterAudience)
        {
        }

        /// <summary>
        /// The audience record is decoded with its own layout. Clone then turns it into a
        /// RoomPlayerInfo that replaces the one made by the field initializer. Host and role type
        /// are set after cloning, so their final values never come from the wire.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            RoomAudienceInfo info = new RoomAudienceInfo();
            info.doDecode(DataIn);

            m_PlayerInfo = info.Clone();
            m_PlayerInfo.m_bIsHost = false;
            m_PlayerInfo.m_nRoleType = 2;

            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_LiveRoomEnterAudience();
        }
    }

    public class GameMsg_C2S_QuitLiveRoom : GameMsgBase
    {
        public byte m_nQuitTo;

        public GameMsg_C2S_QuitLiveRoom()
            : base(GameMsgType.MSG_C2S_QuitLiveRoom)
        {

        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The single quit-destination byte is the whole body, and its value is not checked
            // here.
            DataOut.PutByte(m_nQuitTo);
            return true;
        }
    }

    public class GameMsg_S2C_QuitLiveRoomSuc : GameMsgBase
    {
        public byte m_nRolePos;
        public uint m_nRoleID;
        public byte m_RoleRoomType = 1;// 1:玩家 2：观众
        public byte m_nQuitType = 1; // 1主动 2提出
        public byte m_bQuitTo = 2; // 1跳转到大厅 2退回到安全区
        public uint m_nKickRoleID;

        public GameMsg_S2C_QuitLiveRoomSuc() : base(GameMsgType.MSG_S2C_QuitLiveRoomSuc)
        {
        }

        /// <summary>
        /// Wire order is room type, position, role id, quit type, quit destination, then kicking
        /// role id, so room type is read before position even though it is declared after it. Every
        /// field is overwritten, so the initial values 1, 1 and 2 only remain on an instance that
        /// was never decoded.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoleRoomType = DataIn.GetByte();
            m_nRolePos = DataIn.GetByte();
            m_nRoleID = DataIn.GetUInt();
            m_nQuitType = DataIn.GetByte();
            m_bQuitTo = DataIn.GetByte();
            m_nKickRoleID = DataIn.GetUInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitLiveRoomSuc();
        }
    }

    public class GameMsg_C2S_CloseLiveRoom : GameMsgBase
    {
        public GameMsg_C2S_CloseLiveRoom()
            : base(GameMsgType.MSG_C2S_CloseLiveRoom)
        {
        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_CloseLiveRoomSuc : GameMsgBase
    {
        public int m_nCountDownTime; // 倒计时时长

        public GameMsg_S2C_CloseLiveRoomSuc()
            : base(GameMsgType.MSG_S2C_CloseLiveRoomSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The whole reply is the countdown length as one signed int.
            m_nCountDownTime = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CloseLiveRoomSuc();
        }
    }

    /// <summary>
    /// 设置缺省衣服状态
    /// </summary>
    public class GameMsg_C2S_SetDefaultClothState : GameMsgBase
    {
        public bool m_bUseDefaultCloth;

        public GameMsg_C2S_SetDefaultClothState()
            : base(GameMsgType.MSG_C2S_SetDefaultClothState)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The only body is the requested cloth flag, written as a bool.
            DataOut.PutBool(m_bUseDefaultCloth);
            return true;
        }
    }

    public class GameMsg_S2C_SetDefaultClothStateRes : GameMsgBase
    {
        public bool m_bUseDefaultCloth;
        public string m_strError = string.Empty;

        public GameMsg_S2C_SetDefaultClothStateRes()
            : base(GameMsgType.MSG_S2C_SetDefaultClothStateRes)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The echoed cloth flag is read first and the error string second.
            m_bUseDefaultCloth = DataIn.GetBool();
            m_strError = DataIn.GetPerfixString();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SetDefaultClothStateRes();
        }
    }

    public class GameMsg_C2S_GetLiveRoomScoreList : GameMsgBase
    {
        public ushort m_nPage;

        public GameMsg_C2S_GetLiveRoomScoreList()
            : base(GameMsgType.MSG_C2S_GetLiveRoomScoreList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nPage);
            return true;
        }
    }

    public class GameMsg_S2C_GetLiveRoomScoreListRes : GameMsgBase
    {
        public ushort m_nCurPage;
        public ushort m_nTotalCount;
        public List<LiveRoomScoreInfo> mLiveRoomScoreList = new List<LiveRoomScoreInfo>();

        public GameMsg_S2C_GetLiveRoomScoreListRes()
            : base(GameMsgType.MSG_S2C_GetLiveRoomScoreListRes)
        {
        }

        /// <summary>
        /// Same paging layout as the other ranking replies: current page, total count, a 16-bit row
        /// count, then that many LiveRoomScoreInfo rows sorted by place. Rows that arrive with
        /// places 2, 1 leave as 1, 2.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurPage = DataIn.GetUShort();
            m_nTotalCount = DataIn.GetUShort();
            mLiveRoomScoreList.Clear();

            ushort len = DataIn.GetUShort();
            for (int i = 0; i < len; ++i)
            {
                LiveRoomScoreInfo info = new LiveRoomScoreInfo();
                info.doDecode(DataIn);
                mLiveRoomScoreList.Add(info);
            }
            mLiveRoomScoreList.Sort(delegate(LiveRoomScoreInfo a, LiveRoomScoreInfo b)
            {
                return a.m_Place.CompareTo(b.m_Place);
            });
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetLiveRoomScoreListRes();
        }
    }

    public class GameMsg_C2S_UpdateLiveRoomDancer : GameMsgBase
    {
        /// <summary>
        /// Four fixed dancer slots. doEncode always writes exactly four role ids, so the array must
        /// hold at least four entries or encoding throws IndexOutOfRangeException.
        /// </summary>
        public uint[] mDancerRoldId = new uint[4];

        public GameMsg_C2S_UpdateLiveRoomDancer()
            : base(GameMsgType.MSG_C2S_UpdateLiveRoomDancer)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            for (int i = 0; i < 4; ++i)
            {
                DataOut.PutUInt(mDancerRoldId[i]);
            }
            return true;
        }
    }

    public class GameMsg_S2C_UpdateLiveRoomDancerSuc : GameMsgBase
    {
        public byte mSelfRoomType;
        public List<RoomPlayerInfo> mDancerList = new List<RoomPlayerInfo>();
        public bool mIsOperator;
        public List<RoomPlayerInfo> mAudienceList = new List<RoomPlayerInfo>();

        public GameMsg_S2C_UpdateLiveRoomDancerSuc()
            : base(GameMsgType.MSG_S2C_UpdateLiveRoomDancerSuc)
        {
        }

        /// <summary>
        /// Reads the caller's own room type first, then a counted dancer list with host cleared on
        /// each entry, then the operator flag that decides whether an audience list follows.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            mSelfRoomType = DataIn.GetByte();
			
            mDancerList.Clear();
            ushort len = DataIn.GetUShort();

            for (int i = 0; i < len; ++i)
            {
                RoomPlayerInfo info = new RoomPlayerInfo();
                info.doDecode(DataIn);
                info.m_bIsHost = false;
                mDancerList.Add(info);
            }

            // The audience section is on the wire only when this flag is true. When it is false,
            // no more bytes are read, and mAudienceList keeps its previous contents because only
            // this branch clears it.
            mIsOperator = DataIn.GetBool();
            if (mIsOperator)
            {
                mAudienceList.Clear();
                len = DataIn.GetUShort();
                for (int i = 0; i < len; ++i)
                {
                    // Each audience record is converted with Clone just as in the audience-arrival
                    // message, and host and role type are then overwritten.
                    RoomAudienceInfo info = new RoomAudienceInfo();
                    info.doDecode(DataIn);
                    RoomPlayerInfo audienceInfo = new RoomPlayerInfo();
                    audienceInfo = info.Clone();
                    audienceInfo.m_bIsHost = false;
                    audienceInfo.m_nRoleType = 2; // 強制角色類型為觀衆
                    mAudienceList.Add(audienceInfo);
                }
            }

            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateLiveRoomDancerSuc();
        }
    }
    public class GameMsg_C2S_SetDancerToAudience : GameMsgBase
    {
        public uint mDancerRoldId;

        public GameMsg_C2S_SetDancerToAudience()
            : base(GameMsgType.MSG_C2S_SetDancerToAudience)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The body is only the role id of the dancer being moved.
            DataOut.PutUInt(mDancerRoldId);
            return true;
        }
    }

    public class GameMsg_C2S_OpenVote : GameMsgBase
    {
        public bool m_OpenVote;

        public GameMsg_C2S_OpenVote()
            : base(GameMsgType.MSG_C2S_OpenVote)
        {
        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_OpenVote);
            return true;
        }
    }

    public class GameMsg_S2C_OpenVoteSuc : GameMsgBase
    {
        public bool m_OpenVote;

        public GameMsg_S2C_OpenVoteSuc() : base(GameMsgType.MSG_S2C_OpenVoteSuc)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_OpenVote = DataIn.GetBool();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_OpenVoteSuc();
        }
    }

    public class GameMsg_C2S_Vote : GameMsgBase
    {
        public uint m_RoleID;
        public uint m_VoteNum;

        public GameMsg_C2S_Vote()
            : base(GameMsgType.MSG_C2S_Vote)
        {

        }

        /// <summary>
        /// Target role id first, then the number of votes, both as unsigned ints.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RoleID);
            DataOut.PutUInt(m_VoteNum);
            return true;
        }
    }

    public class GameMsg_S2C_VoteSuc : GameMsgBase
    {
        public GameMsg_S2C_VoteSuc()
            : base(GameMsgType.MSG_S2C_VoteSuc)
        {

        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The success reply carries no body, so nothing is read.
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_VoteSuc();
        }
    }

    public class GameMsg_S2C_SyncMyAuditionScore : GameMsgBase
    {
        public int m_TotalScore;
        public int m_PerScore;

        public GameMsg_S2C_SyncMyAuditionScore()
            : base(GameMsgType.MSG_S2C_SyncMyAuditionScore)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Total score comes before per score, and both are signed ints.
            m_TotalScore = DataIn.GetInt();
            m_PerScore = DataIn.GetInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncMyAuditionScore();
        }
    }

    /// <summary>
    /// 舞姬投票信息增量
    /// </summary>
    public class DancerHotInfo
    {
        public uint m_RoleId;
        public int m_HotCount;

        public DancerHotInfo()
        {

        }

        /// <summary>
        /// The role id is read unsigned and the hot count signed, so a negative count is kept as it
        /// is.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_RoleId = DataIn.GetUInt();
            m_HotCount = DataIn.GetInt();
        }
    }
    /// <summary>
    /// 舞姬投票信息包
    /// </summary>
    public class GameMsg_S2C_DancerVoteInfo : GameMsgBase
    {
        public List<DancerHotInfo> m_ListPlayerHotInfo = new List<DancerHotInfo>();

        public GameMsg_S2C_DancerVoteInfo() : base(GameMsgType.MSG_S2C_DancerVoteInfo)
        {
        }

        /// <summary>
        /// Rebuilds the list from a 16-bit count. Unlike the ranking replies, it keeps the server's
        /// order and does not sort.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ListPlayerHotInfo.Clear();

            ushort len  = DataIn.GetUShort();
            for (int i = 0; i < len; ++i)
            {
                DancerHotInfo info = new DancerHotInfo();
                info.doDecode(DataIn);
                m_ListPlayerHotInfo.Add(info);
            }
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DancerVoteInfo();
        }
    }
    /// <summary>
    /// (舞姬)跳转到嗨皮直播间
    /// </summary>
    public class GameMsg_C2S_SwitchToAmusementRoom : GameMsgBase
    {
        public GameMsg_C2S_SwitchToAmusementRoom()
            : base(GameMsgType.MSG_C2S_SwitchToAmusementRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // No body, so the message type alone is the request.
            return true;
        }
    }
}
