/*
 * Defines the lantern-mode messages exchanged with the server: client requests write their fields
 * in doEncode, and server replies read fields in doDecode and offer a static CreateMsg factory
 * that returns a new instance. Requests and replies come in groups: changing stage, toggling the
 * ten-times state, buying ten times, fetching room player info, and switching to a normal room,
 * with success and fail variants where the server can refuse. Every encoder and decoder here
 * returns true unconditionally, so correctness depends on each side reading fields in the same
 * order and width they were written.
 */
using System.Collections.Generic;
using PrideLor.Client.Network;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Stage selection request; doEncode writes the zone and then the stage as one byte each, so
    /// both are limited to 0–255 and must be read back in that order.
    /// </summary>
    public class GameMsg_C2S_ChangeLanternStageInfo : GameMsgBase
    {
        public byte m_nZoneID;
        public byte m_nStageID;

        public GameMsg_C2S_ChangeLanternStageInfo()
            : base(GameMsgType.MSG_C2S_ChangeLanternStageInfo)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nZoneID);
            DataOut.PutByte(m_nStageID);
            return true;
        }
    }
    /// <summary>
    /// Success reply for the stage change; doDecode reads fields in declaration order, echoing zone
    /// and stage before the stage's scene, song, mode, level, target score and crystal count.
    /// </summary>
    public class GameMsg_S2C_ChangeLanternStageInfoSuc : GameMsgBase
    {
        //select success
        public byte m_nZoneID;
        public byte m_nStageID;
        public byte m_SceneID; //关卡对应场景ID
        public short m_SongID;//关卡对应歌曲ID
        public byte m_Mode; //关卡难度模式
        public byte m_Level; //当前SONG的难度级别
        public uint m_nTargetScore;// 当前关卡所需要的目标分值
        public ushort m_nCrystalNeed; //当前获取水晶次数

        public GameMsg_S2C_ChangeLanternStageInfoSuc()
            : base(GameMsgType.MSG_S2C_ChangeLanternStageInfoSuc)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nZoneID = DataIn.GetByte();
            m_nStageID = DataIn.GetByte();
            m_SceneID = DataIn.GetByte();
            // m_SongID is signed, unlike the other numeric fields, so a song ID above 32767 reads
            // back as a negative short.
            m_SongID = DataIn.GetShort();
            m_Mode = DataIn.GetByte();
            m_Level = DataIn.GetByte();
            m_nTargetScore = DataIn.GetUInt();
            m_nCrystalNeed = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeLanternStageInfoSuc();
        }
    }
    /// <summary>
    /// Failure reply for the stage change; its whole payload is one error byte, filled by doDecode
    /// on an instance from CreateMsg.
    /// </summary>
    public class GameMsg_S2C_ChangeLanternStageInfoFail : GameMsgBase
    {
        public byte m_nErrorType; // 0:为未开放  1:某关卡未开放
        public GameMsg_S2C_ChangeLanternStageInfoFail()
            : base(GameMsgType.MSG_S2C_ChangeLanternStageInfoFail)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeLanternStageInfoFail();
        }
    }

    /// <summary>
    /// Request to switch the ten-times option on or off; the single bool is the whole payload.
    /// </summary>
    public class GameMsg_C2S_ChangeLanternTenTimesState : GameMsgBase
    {
        public bool m_bOpenTenTime;

        public GameMsg_C2S_ChangeLanternTenTimesState()
            : base(GameMsgType.MSG_C2S_ChangeLanternTenTimesState)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bOpenTenTime);
            return true;
        }
    }
    /// <summary>
    /// Reply carrying the ten-times state as one bool, read with GetBool to match the PutBool used
    /// by the request.
    /// </summary>
    public class GameMsg_S2C_ChangeLanternTenTimesStateSuc : GameMsgBase
    {
        public bool m_bOpenTenTime;
        public GameMsg_S2C_ChangeLanternTenTimesStateSuc()
            : base(GameMsgType.MSG_S2C_ChangeLanternTenTimesStateSuc)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bOpenTenTime = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeLanternTenTimesStateSuc();
        }
    }
    /// <summary>
    /// Failure reply for the ten-times toggle; it carries one error byte and nothing else.
    /// </summary>
    public class GameMsg_S2C_ChangeLanternTenTimesStateFail : GameMsgBase
    {
        public byte m_nErrorType;
        public GameMsg_S2C_ChangeLanternTenTimesStateFail()
            : base(GameMsgType.MSG_S2C_ChangeLanternTenTimesStateFail)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeLanternTenTimesStateFail();
        }
    }

    /// <summary>
    /// Purchase request with no payload: doEncode writes nothing, so the message type passed to the
    /// base constructor is all that identifies it.
    /// </summary>
    public class GameMsg_C2S_RequestBuyTenTimes : GameMsgBase
    {
        public GameMsg_C2S_RequestBuyTenTimes()
            : base(GameMsgType.MSG_C2S_RequestBuyTenTimes)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
    /// <summary>
    /// Purchase success reply: a ushort count followed by two pairs of a money type byte and a uint
    /// amount, current first and next second.
    /// </summary>
    public class GameMsg_S2C_RequestBuyTenTimesSuc : GameMsgBase
    {
        public ushort m_nTenCount;
        public byte m_nCurMoneyType;
        public uint m_nCurMoneyCount;
        public byte m_nNextMoneyType;
        public uint m_nNextMoneyCount;

        public GameMsg_S2C_RequestBuyTenTimesSuc()
            : base(GameMsgType.MSG_S2C_RequestBuyTenTimesSuc)
        { }

        /// <summary>
        /// GameMsg_S2C_NoticeTenTimesFreeChance uses this same field order and widths, but the two
        /// are separate message types with separate decoders, so changing one wire format does not
        /// change the other.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nTenCount = DataIn.GetUShort();
            m_nCurMoneyType = DataIn.GetByte();
            m_nCurMoneyCount = DataIn.GetUInt();
            m_nNextMoneyType = DataIn.GetByte();
            m_nNextMoneyCount = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestBuyTenTimesSuc();
        }
    }

    public class GameMsg_S2C_RequestBuyTenTimesFail : GameMsgBase
    {
        public byte m_nErrorType; 
        public GameMsg_S2C_RequestBuyTenTimesFail()
            : base(GameMsgType.MSG_S2C_RequestBuyTenTimesFail)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestBuyTenTimesFail();
        }
    }

    /// <summary>
    /// Server notice with the same layout as the purchase success reply, except that its leading
    /// ushort is the free count.
    /// </summary>
    public class GameMsg_S2C_NoticeTenTimesFreeChance : GameMsgBase
    {
        public ushort m_nFreeTenCount;
        public byte m_nCurMoneyType;
        public uint m_nCurMoneyCount;
        public byte m_nNextMoneyType;
        public uint m_nNextMoneyCount;

        public GameMsg_S2C_NoticeTenTimesFreeChance()
            : base(GameMsgType.MSG_S2C_NoticeTenTimesFreeChance)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nFreeTenCount = DataIn.GetUShort();
            m_nCurMoneyType = DataIn.GetByte();
            m_nCurMoneyCount = DataIn.GetUInt();
            m_nNextMoneyType = DataIn.GetByte();
            m_nNextMoneyCount = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NoticeTenTimesFreeChance();
        }
    }

    /// <summary>
    /// Server push carrying only a new target score as a uint, the same type as m_nTargetScore in
    /// the stage-change success reply.
    /// </summary>
    public class GameMsg_S2C_UpdateLanternTargetScore : GameMsgBase
    {
        public uint m_nTargetScore;
        public GameMsg_S2C_UpdateLanternTargetScore()
            : base(GameMsgType.MSG_S2C_UpdateLanternTargetScore)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nTargetScore = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateLanternTargetScore();
        }
    }

    /// <summary>
    /// Snapshot of the player's lantern state: the zone list, vit counters and reset time, current
    /// and next money fields, the ten-times reset time, best zone and stage, last guide step, and
    /// sweep settings.
    /// </summary>
    public class GameMsg_S2C_GetLanternSimpleInfo : GameMsgBase
    {
        public uint m_nOnceGetVitNum;
        public uint m_nDailyMaxGetVitNum;
        public uint m_nGetVitNum;
        public uint m_nGiveGetVitResetTime;
        public byte m_nCurMoneyType;
        public uint m_nCurMoneyCount;
        public byte m_nNextMoneyType;
        public uint m_nNextMoneyCount;
        public uint m_nTenTimeResetTime;

        /// <summary>
        /// doDecode appends to this list, so decoding the same instance twice would add the zones a
        /// second time.
        /// </summary>
        public List<LanternInstanceZoneBriefInfo> m_StageList = new List<LanternInstanceZoneBriefInfo>();
        public byte m_nBestZone;//几区
        public byte m_nBestStage;//几关
        /// <summary>
        /// Holds LanternGuideStep.Max until doDecode overwrites it with the value read from the
        /// wire.
        /// </summary>
        public PrideLor.Client.Common.LanternGuideStep m_LastGuide = Common.LanternGuideStep.Max;

		public bool m_SweepSwitch; //扫荡开关 true 打开，false 关闭
        public uint m_SweepTicketId; //扫荡道具ID
        public ushort m_SweepTicketCount; //扫荡道具数量

        public GameMsg_S2C_GetLanternSimpleInfo()
            : base(GameMsgType.MSG_S2C_GetLanternSimpleInfo)
        { }

        /// <summary>
        /// The zone list comes first on the wire as a ushort count followed by each
        /// LanternInstanceZoneBriefInfo decoding its own bytes, so every fixed field after it is
        /// read correctly only if those decoders consume exactly their share. A count of 0 leaves
        /// m_StageList empty and moves straight on to the vit fields.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            LanternInstanceZoneBriefInfo zoneInfo = null;
            ushort numZone = DataIn.GetUShort();
            for (int i = 0; i < numZone; i++) 
            {
                zoneInfo = new LanternInstanceZoneBriefInfo();
                zoneInfo.DoDecode(DataIn);
                m_StageList.Add(zoneInfo);
            }
            
            m_nOnceGetVitNum = DataIn.GetUInt();
            m_nDailyMaxGetVitNum = DataIn.GetUInt();
            m_nGetVitNum = DataIn.GetUInt();
            m_nGiveGetVitResetTime = DataIn.GetUInt();

            m_nCurMoneyType = DataIn.GetByte();
            m_nCurMoneyCount = DataIn.GetUInt();
            m_nNextMoneyType = DataIn.GetByte();
            m_nNextMoneyCount = DataIn.GetUInt();
            m_nTenTimeResetTime = DataIn.GetUInt();

            m_nBestZone = DataIn.GetByte();
            m_nBestStage = DataIn.GetByte();
            // The byte is cast directly to the enum with no range check, so any value outside the
            // named steps is kept as an unnamed enum value.
            m_LastGuide = (Common.LanternGuideStep)DataIn.GetByte();

            // The sweep fields are read last, in this order: the switch as a bool, the ticket item
            // ID as a uint, and the ticket count as a ushort.
            m_SweepSwitch = DataIn.GetBool();
            m_SweepTicketId = DataIn.GetUInt();
            m_SweepTicketCount = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetLanternSimpleInfo();
        }
    }

    /// <summary>
    /// Request with an empty payload asking for the lantern room's player list.
    /// </summary>
    public class GameMsg_C2S_GetLanternRoomPlayerInfo : GameMsgBase
    {
        public GameMsg_C2S_GetLanternRoomPlayerInfo()
            : base(GameMsgType.MSG_C2S_GetLanternRoomPlayerInfo)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
    public class GameMsg_S2C_GetLanternRoomPlayerInfoRes  : GameMsgBase
    {
        public List<LanternRoomPlayerInfo> m_ListPlayerInfo = new List<LanternRoomPlayerInfo>();
        public GameMsg_S2C_GetLanternRoomPlayerInfoRes()
            : base(GameMsgType.MSG_S2C_GetLanternRoomPlayerInfoRes)
        { }


        /// <summary>
        /// Reads a ushort count and then lets each LanternRoomPlayerInfo decode itself in turn;
        /// with a count of 3, three objects are created and appended in wire order, and a count of
        /// 0 leaves the list empty.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            LanternRoomPlayerInfo playerinfo = null;
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; i++) 
            {
                playerinfo = new LanternRoomPlayerInfo();
                playerinfo.doDecode(DataIn);
                m_ListPlayerInfo.Add(playerinfo);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetLanternRoomPlayerInfoRes();
        }
    }



    /// <summary>
    /// Request to move to a normal room; doEncode writes only the phone OS byte.
    /// </summary>
    public class GameMsg_C2S_SwitchToNormalRoom : GameMsgBase
    {
        public byte m_PhoneOS;  // phone System, 0: Windows Phone, 1: Android, 2: IOS

        public GameMsg_C2S_SwitchToNormalRoom()
            : base(GameMsgType.MSG_C2S_SwitchToNormalRoom)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_PhoneOS);
            return true;
        }

    }

    //跳转到标准房的 标准房信息
    public class GameMsg_S2C_SwitchToNormalRoomResult : GameMsgBase
    {
        public uint m_nErrorCode; // 0:为标准房跳转成功 1:为房间积分还不足标准房门槛(成功房)

        public GameMsg_S2C_SwitchToNormalRoomResult()
            : base(GameMsgType.MSG_S2C_SwitchToNormalRoomResult)
        { }

        /// <summary>
        /// The result code is read as a uint, which is wider than the byte error fields used by the
        /// other failure replies in this file.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SwitchToNormalRoomResult();
        }
    }

    //跳转倒计时开始通知
    public class GameMsg_S2C_SwitchToNormalRoomTimeBegin : GameMsgBase
    {
        public int m_nCountDownTime; //倒计时时间（秒）

        public GameMsg_S2C_SwitchToNormalRoomTimeBegin()
            : base(GameMsgType.MSG_S2C_SwitchToNormalRoomTimeBegin)
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // GetInt matches the signed field, so a negative value from the server stays negative.
            m_nCountDownTime = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SwitchToNormalRoomTimeBegin();
        }
    }

    //进入花灯内场单人游戏
    public class GameMsg_C2S_EnterLanternSingleGame : GameMsgBase
    {
        public GameMsg_C2S_EnterLanternSingleGame()
            : base(GameMsgType.MSG_C2S_EnterLanternSingleGame)
        { }

        /// <summary>
        /// No payload; the message type alone asks to enter the single game.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    // 离开花灯内场单人游戏
    public class GameMsg_C2S_QuitLanternSingleGame : GameMsgBase
    {
        public GameMsg_C2S_QuitLanternSingleGame()
            : base(GameMsgType.MSG_C2S_QuitLanternSingleGame)
        { }

        /// <summary>
        /// Like the enter request, this encodes nothing; the two differ only in the message type
        /// passed to the base constructor.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }   
    }
}
