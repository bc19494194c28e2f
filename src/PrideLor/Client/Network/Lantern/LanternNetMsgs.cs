/*
 * Defines the lantern stage messages. Client requests are written field by field into a
 * NetWriteBuffer, and server replies and failures are read back from a NetReadBuffer in a fixed
 * positional order with no field tags, so each read must match the sender's byte layout exactly.
 * Each request class passes its message type to the GameMsgBase constructor and overrides
 * doEncode. Each reply class overrides doDecode and exposes a static CreateMsg, and every one of
 * these overrides returns true. Variable-length sections use a ushort count followed by that many
 * elements, and nested records decode themselves. LanternRoomCompleteInfo is not a message; it is
 * decoded as the first block of the enter-stage success reply.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Network.Room;

namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Room snapshot holding stage settings, two seat tables and the dancer and audience player
    /// lists. It has no message type of its own and is filled only by a caller invoking doDecode on
    /// a shared buffer.
    /// </summary>
    public class LanternRoomCompleteInfo
    {
        public uint m_nRoomID = 0;
        public string m_strRoomName = string.Empty;
        public string m_strRoomPwd = string.Empty;
        public bool m_bHasPwd = false;
        public bool m_bIsHost = false;
        public bool m_bSingle = false;
        public bool m_bTenTimes = false;
        public uint m_nTargetScore = 0;
        public ushort m_nCrystalNeed = 0;
        public byte m_nZoneID = 0;
        public byte m_nStageID = 0;
        public byte m_SceneID = 0;
        public short m_SongID = 0;
        public byte m_Mode = 0;
        public byte m_Level = 0;

        /// <summary>
        /// Exactly four entries each, and doDecode reads four bytes per table with no length
        /// prefix, so the array size and the loop bounds must change together.
        /// </summary>
        public byte[] m_szPosDancer = new byte[4];
        public byte[] m_szPosAudience = new byte[4];

        /// <summary>
        /// Entries are appended to the lists created here in wire order, and nothing clears them
        /// before decoding.
        /// </summary>
        public List<RoomPlayerInfo> m_lstDancer = new List<RoomPlayerInfo>();
        public List<RoomPlayerInfo> m_lstAudience = new List<RoomPlayerInfo>();

        /// <summary>
        /// Reads scalar settings, then the two four-byte seat tables, then a ushort-counted dancer
        /// list, then a ushort-counted audience list. Every read advances the shared buffer, so
        /// this must be called exactly where the room block starts, and whatever follows is read
        /// from where this stops.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoomID = DataIn.GetUInt();
            // Name and password are prefixed strings, so their length varies and shifts the
            // position of every field after them.
            m_strRoomName = DataIn.GetPerfixString();
            m_strRoomPwd = DataIn.GetPerfixString();
            m_bHasPwd = DataIn.GetBool();
            m_bIsHost = DataIn.GetBool();
            m_bSingle = DataIn.GetBool();
            m_bTenTimes = DataIn.GetBool();
            m_nTargetScore = DataIn.GetUInt();
            m_nCrystalNeed = DataIn.GetUShort();
            m_nZoneID = DataIn.GetByte();
            m_nStageID = DataIn.GetByte();
            m_SceneID = DataIn.GetByte();
            m_SongID = DataIn.GetShort();
            m_Mode = DataIn.GetByte();
            m_Level = DataIn.GetByte();

            for (int i = 0; i < 4; i++)
            {
                m_szPosDancer[i] = DataIn.GetByte();
            }

            for (int i = 0; i < 4; i++)
            {
                m_szPosAudience[i] = DataIn.GetByte();
            }

            // A count of 0 leaves the dancer list empty and goes straight to the audience count; a
            // count of 2 decodes two RoomPlayerInfo records before it.
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                RoomPlayerInfo playerInfo = new RoomPlayerInfo();
                // Uses the lantern-specific decoder of RoomPlayerInfo; if its layout differs from
                // the sent bytes, the audience count read next comes from the wrong position.
                playerInfo.doDecode_Lantern(DataIn);
                m_lstDancer.Add(playerInfo);
            }

            // nCount is reused, and the audience count sits immediately after the last dancer
            // record.
            nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                RoomPlayerInfo playerInfo = new RoomPlayerInfo();
                playerInfo.doDecode_Lantern(DataIn);
                m_lstAudience.Add(playerInfo);
            }
        }
    }

    //MSG_C2S_ExchangePieceReward
    public class GameMsg_C2S_ExchangePieceReward : GameMsgBase
    {
        /// <summary>
        /// The reward index is the whole payload and is written as a uint.
        /// </summary>
        public uint m_RewardIndex = 0;
        public GameMsg_C2S_ExchangePieceReward()
            : base(GameMsgType.MSG_C2S_ExchangePieceReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RewardIndex);
            return true;
        }
    }

    //MSG_S2C_ExchangePieceRewardSuc
    public class GameMsg_S2C_ExchangePieceRewardSuc : GameMsgBase
    {
        /// <summary>
        /// Success reply to the piece exchange request.
        /// </summary>
        public uint m_RewardIndex = 0;
        public uint m_PieceCount = 0;//剩余碎片
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();

        public GameMsg_S2C_ExchangePieceRewardSuc()
            : base(GameMsgType.MSG_S2C_ExchangePieceRewardSuc)
        {
        }

        /// <summary>
        /// Layout: uint index, uint remaining pieces, ushort item count, then that many
        /// RewardItemElem records; a count of 0 gives an empty list.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RewardIndex = DataIn.GetUInt();
            m_PieceCount = DataIn.GetUInt();
            ushort rewardNum = DataIn.GetUShort();
            for (int i = 0; i < rewardNum; i++)
            {
                RewardItemElem rewardItem = new RewardItemElem();
                rewardItem.doDecode(DataIn);
                m_RewardList.Add(rewardItem);
            }

            return true;
        }

        /// <summary>
        /// Parameterless factory that returns a new instance typed as GameMsgBase, ready to have
        /// doDecode called on it; each server message below follows the same pattern.
        /// </summary>
        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_ExchangePieceRewardSuc(); }
    }

    //MSG_S2C_ExchangePieceRewardFail
    public class GameMsg_S2C_ExchangePieceRewardFail : GameMsgBase
    {
        /// <summary>
        /// This failure carries a one-byte error code instead of the text used by most other
        /// failure replies here.
        /// </summary>
        public byte m_nErrorType = 0;
        public GameMsg_S2C_ExchangePieceRewardFail()
            : base(GameMsgType.MSG_S2C_ExchangePieceRewardFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_ExchangePieceRewardFail(); }
    }

    //MSG_C2S_RequestStarReward
    public class GameMsg_C2S_RequestStarReward : GameMsgBase
    {
        /// <summary>
        /// Unlike the piece exchange request, the star reward index is a byte, and the field type
        /// decides which Put call writes it.
        /// </summary>
        public byte m_RewardIndex = 0;
        public GameMsg_C2S_RequestStarReward()
            : base(GameMsgType.MSG_C2S_RequestStarReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_RewardIndex);
            return true;
        }
    }

    //MSG_S2C_GetStarRewardSuc
    public class GameMsg_S2C_GetStarRewardSuc : GameMsgBase
    {
        public byte m_RewardIndex = 0;
        public int m_Money = 0;
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();

        public GameMsg_S2C_GetStarRewardSuc()
            : base(GameMsgType.MSG_S2C_GetStarRewardSuc)
        {
        }

        /// <summary>
        /// Reads the byte index and the counted reward list, and only then the money, so the
        /// money's position depends on how many reward records come before it.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RewardIndex = DataIn.GetByte();
            ushort rewardNum = DataIn.GetUShort();
            for (int i = 0; i < rewardNum; i++)
            {
                RewardItemElem rewardItem = new RewardItemElem();
                rewardItem.doDecode(DataIn);
                m_RewardList.Add(rewardItem);
            }
            // Money is a signed int here, decoded after the list.
            m_Money = DataIn.GetInt();
            
            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_GetStarRewardSuc(); }
    }

    //MSG_S2C_GetStarRewardFail
    public class GameMsg_S2C_GetStarRewardFail : GameMsgBase
    {
        /// <summary>
        /// Error text arrives as a prefixed string; the base type MSF_S2C_GetStarRewardFail is used
        /// as it stands.
        /// </summary>
        public string m_strError = string.Empty;
        public GameMsg_S2C_GetStarRewardFail()
            : base(GameMsgType.MSF_S2C_GetStarRewardFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_GetStarRewardFail(); }
    }

    //MSG_C2S_RequestRubLantern
    public class GameMsg_C2S_RequestRubLantern : GameMsgBase
    {
        /// <summary>
        /// The single bool is the entire request payload.
        /// </summary>
        public bool m_IsAllDust = false;
        public GameMsg_C2S_RequestRubLantern()
            : base(GameMsgType.MSG_C2S_RequestRubLantern)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_IsAllDust);
            return true;
        }
    }

    //MSG_S2C_RubLanternSuc
    public class GameMsg_S2C_RubLanternSuc : GameMsgBase
    {
        public ushort m_StarDustRemain = 0;
        public int m_Money = 0;
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();

        public GameMsg_S2C_RubLanternSuc()
            : base(GameMsgType.MSG_S2C_RubLanternSuc)
        {
        }

        /// <summary>
        /// Reads the remaining star dust as a ushort, then the counted reward list, then the money
        /// as an int at the end, the same trailing-money layout as the star reward success reply.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_StarDustRemain = DataIn.GetUShort();
            ushort rewardNum = DataIn.GetUShort();
            for (int i = 0; i < rewardNum; i++)
            {
                RewardItemElem rewardItem = new RewardItemElem();
                rewardItem.doDecode(DataIn);
                m_RewardList.Add(rewardItem);
            }
            m_Money = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_RubLanternSuc(); }
    }

    //MSG_S2C_RubLanternFail
    public class GameMsg_S2C_RubLanternFail : GameMsgBase
    {
        /// <summary>
        /// Text failure, registered under MSF_S2C_RubLanternFail as written.
        /// </summary>
        public string m_strError = string.Empty;
        public GameMsg_S2C_RubLanternFail()
            : base(GameMsgType.MSF_S2C_RubLanternFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_RubLanternFail(); }
    }

    //MSG_C2S_RequestBuyCrystal
    public class GameMsg_C2S_RequestBuyCrystal : GameMsgBase
    {
        /// <summary>
        /// The trade index is sent as one byte.
        /// </summary>
        public byte m_TradeIndex = 0;
        public GameMsg_C2S_RequestBuyCrystal()
            : base(GameMsgType.MSG_C2S_RequestBuyCrystal)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_TradeIndex);
            return true;
        }
    }

    //MSG_S2C_BuyCrystalSuc
    public class GameMsg_S2C_BuyCrystalSuc : GameMsgBase
    {
        public ushort m_CurCrystal = 0;
        public uint m_CrystalTradeVipCurCount = 0;
        public GameMsg_S2C_BuyCrystalSuc()
            : base(GameMsgType.MSG_S2C_BuyCrystalSuc)
        {
        }

        /// <summary>
        /// Reads the ushort crystal count first, then the uint VIP trade count; swapping the two
        /// reads would misalign both because their sizes differ.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CurCrystal = DataIn.GetUShort();
            m_CrystalTradeVipCurCount = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_BuyCrystalSuc(); }
    }

    //MSG_S2C_BuyCrystalFail
    public class GameMsg_S2C_BuyCrystalFail : GameMsgBase
    {
        public string m_strError = string.Empty;
        public GameMsg_S2C_BuyCrystalFail()
            : base(GameMsgType.MSG_S2C_BuyCrystalFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_BuyCrystalFail(); }
    }

    //MSG_S2C_CrystalRecover
    public class GameMsg_S2C_CrystalRecover : GameMsgBase
    {
        public ushort m_CurCrystal = 0;
        /// <summary>
        /// The countdown is a float and is read with GetFloat straight after the crystal count.
        /// </summary>
        public float m_Countdown = 0; 
        public GameMsg_S2C_CrystalRecover()
            : base(GameMsgType.MSG_S2C_CrystalRecover)
        {
        }

        /// <summary>
        /// Only two fields: the current crystal count and the countdown until the next change.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CurCrystal = DataIn.GetUShort();
            m_Countdown = DataIn.GetFloat();
            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_CrystalRecover(); }
    }

    //MSG_C2S_RequestInstanceZoneInfo
    public class GameMsg_C2S_RequestInstanceZoneInfo : GameMsgBase
    {
        public bool m_IsMainStage = false;
        public byte m_ZoneIndex = 0;
        public GameMsg_C2S_RequestInstanceZoneInfo()
            : base(GameMsgType.MSG_C2S_RequestInstanceZoneInfo)
        {
        }

        /// <summary>
        /// The flag is written before the zone index. The zone stage, enter stage and skip stage
        /// requests begin with the same pair.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_IsMainStage);
            DataOut.PutByte(m_ZoneIndex);
            return true;
        }
    }

    //MSG_S2C_SendInstanceZoneInfo
    public class GameMsg_S2C_SendInstanceZoneInfo : GameMsgBase
    {
        /// <summary>
        /// The message adds no fields of its own, so its layout is exactly what
        /// LanternInstanceZoneCompleteInfo.DoDecode reads.
        /// </summary>
        public LanternInstanceZoneCompleteInfo m_ZoneInfo = new LanternInstanceZoneCompleteInfo();

        public GameMsg_S2C_SendInstanceZoneInfo()
            : base(GameMsgType.MSG_S2C_SendInstanceZoneInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ZoneInfo.DoDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_SendInstanceZoneInfo(); }
    }

    //MSG_S2C_SendInstanceZoneInfoFail
    public class GameMsg_S2C_SendInstanceZoneInfoFail : GameMsgBase
    {
        public string m_strError = string.Empty;
        public GameMsg_S2C_SendInstanceZoneInfoFail()
            : base(GameMsgType.MSG_S2C_SendInstanceZoneInfoFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_SendInstanceZoneInfoFail(); }
    }

    //MSG_C2S_RequestZoneStageInfo
    public class GameMsg_C2S_RequestZoneStageInfo : GameMsgBase
    {
        public bool m_IsMainStage = false;
        public byte m_ZoneIndex = 0;
        public byte m_StageIndex = 0;
        public GameMsg_C2S_RequestZoneStageInfo()
            : base(GameMsgType.MSG_C2S_RequestZoneStageInfo)
        {
        }

        /// <summary>
        /// Writes the flag, zone and stage in that order, and the skip stage request repeats this
        /// three-field layout.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_IsMainStage);
            DataOut.PutByte(m_ZoneIndex);
            DataOut.PutByte(m_StageIndex);
            return true;
        }
    }

    //MSG_S2C_SendZoneStageInfo
    public class GameMsg_S2C_SendZoneStageInfo : GameMsgBase
    {
        /// <summary>
        /// As with the zone reply, all reading is delegated to
        /// LanternZoneStageCompleteInfo.DoDecode.
        /// </summary>
        public LanternZoneStageCompleteInfo m_StageInfo = new LanternZoneStageCompleteInfo();

        public GameMsg_S2C_SendZoneStageInfo()
            : base(GameMsgType.MSG_S2C_SendZoneStageInfo)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_StageInfo.DoDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_SendZoneStageInfo(); }
    }

    //MSG_S2C_SendZoneStageInfoFail
    public class GameMsg_S2C_SendZoneStageInfoFail : GameMsgBase
    {
        public string m_strError = string.Empty;
        public GameMsg_S2C_SendZoneStageInfoFail()
            : base(GameMsgType.MSG_S2C_SendZoneStageInfoFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_SendZoneStageInfoFail(); }
    }

    //MSG_C2S_RequestEnterStage
    public class GameMsg_C2S_RequestEnterStage : GameMsgBase
    {
        public bool m_IsMainStage = false;
        public byte m_ZoneIndex = 0;
        public byte m_StageIndex = 0;
        /// <summary>
        /// Declared before the prop list but written after it; the wire order comes from doEncode,
        /// not from the field order.
        /// </summary>
        public uint m_FriendId = 0;
        public List<uint> m_PropItemList = new List<uint>();

        public GameMsg_C2S_RequestEnterStage()
            : base(GameMsgType.MSG_C2S_RequestEnterStage)
        {
        }

        /// <summary>
        /// Wire order: main-stage flag, zone, stage, ushort prop count, each prop id as a uint,
        /// then the friend id last. For example, props {101, 205} and friend 7 write the flag, the
        /// zone, the stage, 2, 101, 205, 7.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_IsMainStage);
            DataOut.PutByte(m_ZoneIndex);
            DataOut.PutByte(m_StageIndex);
            // The count is cast to ushort, so the list must stay within 65535 entries for the
            // prefix to match the number of ids the loop writes.
            DataOut.PutUShort((ushort)m_PropItemList.Count);
            for (int i = 0; i < m_PropItemList.Count; i++)
            {
                DataOut.PutUInt(m_PropItemList[i]);
            }
            DataOut.PutUInt(m_FriendId);
            return true;
        }
    }

    //MSG_S2C_EnterStageSuc
    public class GameMsg_S2C_EnterStageSuc : GameMsgBase
    {
        /// <summary>
        /// Null until doDecode runs, then set from GetFixLenBytes.
        /// </summary>
        public byte[] m_szStage;
        public ushort m_CurCrystalCount = 0;
        public ushort m_StarDustCount = 0;
        public LanternRoomCompleteInfo m_RoomInfo = new LanternRoomCompleteInfo();
        public string m_strCheckKey = string.Empty;

        public GameMsg_S2C_EnterStageSuc()
            : base(GameMsgType.MSG_S2C_EnterStageSuc)
        {
        }

        /// <summary>
        /// The room block is read first and has variable length because of its strings and two
        /// counted lists. The check key, stage bytes and the two counts can only be located after
        /// the room is fully decoded.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoomInfo.doDecode(DataIn);
            m_strCheckKey = DataIn.GetPerfixString();
            m_szStage = DataIn.GetFixLenBytes();
            m_CurCrystalCount = DataIn.GetUShort();
            m_StarDustCount = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_EnterStageSuc(); }
    }

    //MSG_S2C_EnterStageFail
    public class GameMsg_S2C_EnterStageFail : GameMsgBase
    {
        public byte m_ErrorType = 0;
        public string m_strError = string.Empty;
        public GameMsg_S2C_EnterStageFail()
            : base(GameMsgType.MSG_S2C_EnterStageFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Both a byte error type and an error string are read, in that order.
            m_ErrorType = DataIn.GetByte();
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_EnterStageFail(); }
    }

    //MSG_S2C_LanternStageEnd
    public class GameMsg_S2C_LanternStageEnd : GameMsgBase
    {
        public bool m_IsSuc = false;

        public byte m_LanternDanceType = 0;
        public int m_Money = 0;
        /// <summary>
        /// Part of this record is filled early in doDecode and part late, interleaved with the
        /// message's own lists.
        /// </summary>
        public LanternEndDataInfo lanternEndData = new LanternEndDataInfo();

        public List<LanternStageEndInfo> m_PlayerScore = new List<LanternStageEndInfo>();
        public List<uint> m_NpcScore = new List<uint>();
        public List<LanternTargetInfo> m_TargetInfo = new List<LanternTargetInfo>();

        public GameMsg_S2C_LanternStageEnd()
            : base(GameMsgType.MSG_S2C_LanternStageEnd)
        {
        }

        /// <summary>
        /// Reads the success flag and dance type, three star and unlock bytes, counted player
        /// scores, counted uint NPC scores and counted targets. It then reads a ushort total star
        /// count, a uint exp value, counted reward items, counted piece rewards and a final bool.
        /// Reordering any read shifts everything after it.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_IsSuc = DataIn.GetBool();

            m_LanternDanceType = DataIn.GetByte();

            // These three bytes go into lanternEndData rather than into fields of the message
            // itself.
            lanternEndData.m_StarCount = DataIn.GetByte();
            lanternEndData.m_NewActivedZone = DataIn.GetByte();
            lanternEndData.m_NewActivedStage = DataIn.GetByte();

            ushort num = DataIn.GetUShort();
            for (int i = 0; i < num; i++)
            {
                LanternStageEndInfo info = new LanternStageEndInfo();
                info.DoDecode(DataIn);
                m_PlayerScore.Add(info);
            }

            // num is reused; each counted section reads its own ushort count immediately before
            // its elements, and a count of 0 moves straight on to the next count.
            num = DataIn.GetUShort();
            for (int i = 0; i < num; i++)
            {
                uint score = DataIn.GetUInt();
                m_NpcScore.Add(score);
            }

            num = DataIn.GetUShort();
            for (int i = 0; i < num; i++)
            {
                LanternTargetInfo info = new LanternTargetInfo();
                info.DoDecode(DataIn);
                m_TargetInfo.Add(info);
            }

            // The total star count belongs to lanternEndData but is read only after all three
            // score and target lists.
            lanternEndData.m_TotalStarCount = DataIn.GetUShort();

            lanternEndData.m_Exp = DataIn.GetUInt();
            num = DataIn.GetUShort();
            for (int i = 0; i < num; i++)
            {
                RewardItemElem rewardItem = new RewardItemElem();
                rewardItem.doDecode(DataIn);
                lanternEndData.m_RewardList.Add(rewardItem);
            }

            // Piece rewards use their own record type and are decoded after the ordinary reward
            // items.
            num = DataIn.GetUShort();
            for (int i = 0; i < num; i++)
            {
                LanternPieceRewardInfo pieceRewardInfo = new LanternPieceRewardInfo();
                pieceRewardInfo.DoDecode(DataIn);
                lanternEndData.m_PieceRewardList.Add(pieceRewardInfo);
            }

            // The last field of the message; m_HasStroy is spelled as it stands.
            lanternEndData.m_HasStroy = DataIn.GetBool();

            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_LanternStageEnd(); }
    }

    //MSG_S2C_GetLanternRequest
    public class GameMsg_S2C_GetLanternRequest : GameMsgBase
    {
        public bool m_IsMainStage = false;
        public byte m_ZoneIndex = 0;
        public byte m_StageIndex = 0;
        public uint m_InviterId = 0;
        public bool m_IsVIP = false;
        public ushort m_VIPLevel = 0;
        public string m_ZoneName = string.Empty;
        public string m_InviterName = string.Empty;

        public GameMsg_S2C_GetLanternRequest()
            : base(GameMsgType.MSG_S2C_GetLanternRequest)
        {
        }

        /// <summary>
        /// The zone name comes first on the wire even though it is declared late. It is followed by
        /// the flag, zone, stage, inviter id, inviter name, VIP flag and ushort VIP level.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ZoneName = DataIn.GetPerfixString();
            m_IsMainStage = DataIn.GetBool();
            m_ZoneIndex = DataIn.GetByte();
            m_StageIndex = DataIn.GetByte();
            m_InviterId = DataIn.GetUInt();
            m_InviterName = DataIn.GetPerfixString();
            m_IsVIP = DataIn.GetBool();
            m_VIPLevel = DataIn.GetUShort();

            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_GetLanternRequest(); }
    }

    //MSG_C2S_AnswerLanternRequest
    public class GameMsg_C2S_AnswerLanternRequest : GameMsgBase
    {
        public uint m_InviteID = 0;
        public bool m_Accept = false;
        public bool m_IsMainStage = false;
        public byte m_ZoneIndex = 0;
        public byte m_StageIndex = 0;
        public byte m_nPhoneOS = 0;

        public GameMsg_C2S_AnswerLanternRequest()
            : base(GameMsgType.MSG_C2S_AnswerLanternRequest)
        {
        }

        /// <summary>
        /// Writes the invite id, the accept flag, the stage coordinates (flag, zone, stage) and
        /// finally the phone OS byte.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_InviteID);
            DataOut.PutBool(m_Accept);
            DataOut.PutBool(m_IsMainStage);
            DataOut.PutByte(m_ZoneIndex);
            DataOut.PutByte(m_StageIndex);
            DataOut.PutByte(m_nPhoneOS);
            return true;
        }
    }

    //MSG_S2C_AnswerLanternRequestFail
    public class GameMsg_S2C_AnswerLanternRequestFail : GameMsgBase
    {
        public string m_strError = string.Empty;
        public GameMsg_S2C_AnswerLanternRequestFail()
            : base(GameMsgType.MSG_S2C_AnswerLanternRequestFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_AnswerLanternRequestFail(); }
    }

    //MSG_C2S_RequestLanternRankList
    public class GameMsg_C2S_RequestLanternRankList : GameMsgBase
    {
        public ushort m_RequestPage = 0;
        public GameMsg_C2S_RequestLanternRankList()
            : base(GameMsgType.MSG_C2S_RequestLanternRankList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The requested page number is the only payload.
            DataOut.PutUShort(m_RequestPage);

            return true;
        }
    }

    //MSG_S2C_RequestLanternRankListRes
    public class GameMsg_S2C_RequestLanternRankListRes : GameMsgBase
    {
        public ushort m_nCurPage = 0;
        public ushort m_nTotalCount = 0;

        public ushort m_MyRank = 0;
        public byte m_MyBestZone = 0;
        public string m_MyBestZoneName = string.Empty;
        public byte m_MyBestStage = 0;
        public string m_MyBestStageName = string.Empty;

        public List<LanternFriendRank> m_FriendRankList = new List<LanternFriendRank>();
        public GameMsg_S2C_RequestLanternRankListRes()
            : base(GameMsgType.MSG_S2C_RequestLanternRankListRes)
        {
        }

        /// <summary>
        /// The friend rank list sits between the page header and the player's own rank data, so
        /// m_MyRank and the best zone and stage fields can only be read after the whole list. Each
        /// name is a prefixed string read directly after its byte id.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurPage = DataIn.GetUShort();
            m_nTotalCount = DataIn.GetUShort();
            ushort num = DataIn.GetUShort();
            for (int i = 0; i < num; i++)
            {
                LanternFriendRank info = new LanternFriendRank();
                info.DoDecode(DataIn);
                m_FriendRankList.Add(info);
            }
            m_MyRank = DataIn.GetUShort();
            m_MyBestZone = DataIn.GetByte();
            m_MyBestZoneName = DataIn.GetPerfixString();
            m_MyBestStage = DataIn.GetByte();
            m_MyBestStageName = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_RequestLanternRankListRes(); }
    }

    //MSG_S2C_RefreshMyLanternRank
    public class GameMsg_S2C_RefreshMyLanternRank : GameMsgBase
    {
        public ushort m_MyRank = 0;
        public byte m_MyBestZone = 0;
        public byte m_MyBestStage = 0;
        public GameMsg_S2C_RefreshMyLanternRank()
            : base(GameMsgType.MSG_S2C_RefreshMyLanternRank)
        {
        }

        /// <summary>
        /// A shorter form of the rank data: rank and the best zone and stage ids, without names.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_MyRank = DataIn.GetUShort();
            m_MyBestZone = DataIn.GetByte();
            m_MyBestStage = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_RefreshMyLanternRank(); }
    }

    //MSG_C2S_RequestLanternStory
    public class GameMsg_C2S_RequestLanternStory : GameMsgBase
    {
        public byte m_StoryType = 0;
        public bool m_IsMainStage = false;
        public byte m_ZoneID = 0;
        public byte m_StageID = 0;
        public GameMsg_C2S_RequestLanternStory()
            : base(GameMsgType.MSG_C2S_RequestLanternStory)
        {
        }

        /// <summary>
        /// The story type is written first, unlike the other stage requests here, which begin with
        /// the main-stage flag.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_StoryType);
            DataOut.PutBool(m_IsMainStage);
            DataOut.PutByte(m_ZoneID);
            DataOut.PutByte(m_StageID);
            return true;
        }
    }

    //MSG_S2C_RequestLanternStoryRes
    public class GameMsg_S2C_RequestLanternStoryRes : GameMsgBase
    {
        public byte m_StoryType = 0;
        public byte m_ZoneID = 0;
        public byte m_StageID = 0;
        public List<byte> m_NpcList = new List<byte>();
        public List<LanternStroyInfo> m_LineList = new List<LanternStroyInfo>();

        public GameMsg_S2C_RequestLanternStoryRes()
            : base(GameMsgType.MSG_S2C_RequestLanternStoryRes)
        {
        }

        /// <summary>
        /// Reads the story type, zone and stage, then a ushort-counted list of single-byte NPC ids,
        /// then a counted list of lines each decoded by LanternStroyInfo.DoDecode. No main-stage
        /// flag is read even though the request sends one.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_StoryType = DataIn.GetByte();
            m_ZoneID = DataIn.GetByte();
            m_StageID = DataIn.GetByte();
            ushort num = DataIn.GetUShort();
            for (int i = 0; i < num; i++)
            {
                byte npc = DataIn.GetByte();
                m_NpcList.Add(npc);
            }
            num = DataIn.GetUShort();
            for (int i = 0; i < num; i++)
            {
                LanternStroyInfo info = new LanternStroyInfo();
                info.DoDecode(DataIn);
                m_LineList.Add(info);
            }
            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_RequestLanternStoryRes(); }
    }

    //MSG_S2C_RequestLanternStoryFail
    public class GameMsg_S2C_RequestLanternStoryFail : GameMsgBase
    {
        public byte m_StoryType = 0;
        public byte m_ZoneID = 0;
        public byte m_StageID = 0;
        public string m_strError = string.Empty;
        public GameMsg_S2C_RequestLanternStoryFail()
            : base(GameMsgType.MSG_S2C_RequestLanternStoryFail)
        {
        }

        /// <summary>
        /// Reads the story type, zone and stage ahead of the error text.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_StoryType = DataIn.GetByte();
            m_ZoneID = DataIn.GetByte();
            m_StageID = DataIn.GetByte();
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_RequestLanternStoryFail(); }
    }

    //MSG_C2S_GetLanternBaseInfo
    public class GameMsg_C2S_RequestLanternBaseInfo : GameMsgBase
    {
        public byte m_nPhoneOS = 0;
        public GameMsg_C2S_RequestLanternBaseInfo()
            : base(GameMsgType.MSG_C2S_GetLanternBaseInfo)
        {
        }

        /// <summary>
        /// The phone OS byte is the only field; the class is named RequestLanternBaseInfo while its
        /// type is MSG_C2S_GetLanternBaseInfo.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nPhoneOS);
            
            return true;
        }
    }

    //MSG_S2C_GetLanternBaseInfoResult
    public class GameMsg_S2C_GetLanternBaseInfoResult : GameMsgBase
    {
        public ushort m_StarCount = 0;
        public List<LanternStarRewardInfo> m_StarRewardList = new List<LanternStarRewardInfo>();
        public string m_StarDustName = string.Empty;
        public string m_StarDustPicName = string.Empty;
        public ushort m_StarDustDemanded = 0;
        public ushort m_StarDustCount = 0;
        public bool m_StarDustStroy = false;
        public ushort m_CurCrystalCount = 0;
        public ushort m_MaxCrystalCount = 0;
        public float m_CrystalCountdown = 0;

        public List<uint> m_StageHelpPropList = new List<uint>();
        public string m_strHelpTitle = string.Empty;
        public string m_strHelpContent = string.Empty;

        /// <summary>
        /// These two flags are read together, straight after the help title and content.
        /// </summary>
        public bool m_bHasNewMainStage = false;  //是否有新的主线关卡
        public bool m_bHasNewThemedStage = false;//是否有新的活动关卡

        public ushort m_nFriendHelpChance = 0;
        public List<uint> m_ListInvalidFriendID = new List<uint>();

        public List<LanternPieceInfo> m_ListPiece = new List<LanternPieceInfo>();
        public List<LanternPictureInfo> m_ListTotlePicName = new List<LanternPictureInfo>();

        public uint m_nOnceGetVitNum = 0;
        public uint m_nDailyMaxGetVitNum = 0;
        public uint m_nGetVitNum = 0;
        public uint m_nGiveGetVitResetTime = 0;

        public bool m_SweepSwitch = false;
        public uint m_SweepTicketId = 0;
        public ushort m_SweepTicketCount = 0;

        public GameMsg_S2C_GetLanternBaseInfoResult()
            : base(GameMsgType.MSG_S2C_GetLanternBaseInfoResult)
        {
        }

        /// <summary>
        /// Reads, in order: star count and counted star rewards; dust name, picture name, demanded,
        /// count and story flag; current crystals, max crystals and float countdown; counted help
        /// prop ids, help title and content. It then reads the two new-stage flags, friend help
        /// chance, counted invalid friend ids, counted pieces, counted pictures, four uint vit
        /// values, and the sweep switch, ticket id and ticket count. A zero count skips straight to
        /// the next field.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_StarCount = DataIn.GetUShort();
            ushort num = DataIn.GetUShort();
            for (int i = 0; i < num; i++)
            {
                LanternStarRewardInfo info = new LanternStarRewardInfo();
                info.DoDecode(DataIn);
                m_StarRewardList.Add(info);
            }
            m_StarDustName = DataIn.GetPerfixString();
            m_StarDustPicName = DataIn.GetPerfixString();
            m_StarDustDemanded = DataIn.GetUShort();
            m_StarDustCount = DataIn.GetUShort();
            m_StarDustStroy = DataIn.GetBool();
            m_CurCrystalCount = DataIn.GetUShort();
            m_MaxCrystalCount = DataIn.GetUShort();
            m_CrystalCountdown = DataIn.GetFloat();

            num = DataIn.GetUShort();
            for (int i = 0; i < num; i++)
            {
                uint id = DataIn.GetUInt();
                m_StageHelpPropList.Add(id);
            }
            m_strHelpTitle = DataIn.GetPerfixString();
            m_strHelpContent = DataIn.GetPerfixString();

            m_bHasNewMainStage = DataIn.GetBool();
            m_bHasNewThemedStage = DataIn.GetBool();

            // The help chance is a plain ushort, not a count, so no loop follows it; the invalid
            // friend id count comes next.
            m_nFriendHelpChance = DataIn.GetUShort();

            num = DataIn.GetUShort();
            for (int i = 0; i < num; i++)
            {
                uint id = DataIn.GetUInt();
                m_ListInvalidFriendID.Add(id);
            }

            num = DataIn.GetUShort();
            for (int i = 0; i < num; i++)
            {
                LanternPieceInfo info = new LanternPieceInfo();
                info.DoDecode(DataIn);
                m_ListPiece.Add(info);
            }

            num = DataIn.GetUShort();
            for (int i = 0; i < num; i++)
            {
                LanternPictureInfo info = new LanternPictureInfo();
                info.DoDecode(DataIn);
                m_ListTotlePicName.Add(info);
            }

            // Four consecutive uints read as once, daily max, current and reset time. Swapping two
            // reads would silently swap their values, because nothing on the wire distinguishes
            // them.
            m_nOnceGetVitNum = DataIn.GetUInt();
            m_nDailyMaxGetVitNum = DataIn.GetUInt();
            m_nGetVitNum = DataIn.GetUInt();
            m_nGiveGetVitResetTime = DataIn.GetUInt();

            // The sweep fields close the message: a bool switch, a uint ticket id and a ushort
            // ticket count.
            m_SweepSwitch = DataIn.GetBool();
            m_SweepTicketId = DataIn.GetUInt();
            m_SweepTicketCount = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_GetLanternBaseInfoResult(); }
    }

    //MSG_C2S_BuyStage
    public class GameMsg_C2S_RequestSkipStage : GameMsgBase
    {
        public bool m_IsMainStage = false;
        public byte m_ZoneIndex = 0;
        public byte m_StageIndex = 0;
        /// <summary>
        /// Sent under MSG_C2S_BuyStage with the same flag, zone and stage layout as the zone stage
        /// request.
        /// </summary>
        public GameMsg_C2S_RequestSkipStage()
            : base(GameMsgType.MSG_C2S_BuyStage)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_IsMainStage);
            DataOut.PutByte(m_ZoneIndex);
            DataOut.PutByte(m_StageIndex);
            return true;
        }
    }

    //MSG_S2C_BuyStageSuc
    public class GameMsg_S2C_SkipStageSuc : GameMsgBase
    {
        public byte m_CurStar = 0;
        public ushort m_AllStar = 0;
        public byte m_NewActivedZone = 0;
        public byte m_NewActivedStage = 0;

        public GameMsg_S2C_SkipStageSuc()
            : base(GameMsgType.MSG_S2C_BuyStageSuc)
        {
        }

        /// <summary>
        /// Reads the current star count as a byte, the total star count as a ushort, then the newly
        /// unlocked zone and stage bytes.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CurStar = DataIn.GetByte();
            m_AllStar = DataIn.GetUShort();
            m_NewActivedZone = DataIn.GetByte();
            m_NewActivedStage = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg() { return new GameMsg_S2C_SkipStageSuc(); }
    }
};
