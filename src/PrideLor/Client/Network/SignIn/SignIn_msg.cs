/*
 * Defines the sign-in messages. The client asks for the check-in info list or checks in for a
 * given day id. The server answers with the info list, a success carrying the reward granted, a
 * failure carrying an error id, or a VIP reissue message with no body. Every decode reads its
 * fields in a fixed order, which must match the server's layout.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using UnityEngine;

namespace PrideLor.Client.Network.SignIn
{
    public class SigninParam
    {
        /// <summary>
        /// The state and reward type are never read by doDecode, so they stay None unless code
        /// outside this class assigns them.
        /// </summary>
        public SigninState m_SigninState = SigninState.None;
        public SigninRewardType m_RewardType = SigninRewardType.None;
        public uint m_nDayId = 0;
        public RewardItemElem m_Item;
        public uint m_nMoney = 0;
        public uint m_nBindCoin = 0;
        public uint m_nVipLevel = 0;
        public uint m_nVipRate = 0;

        /// <summary>
        /// Reads, in order: day id, one reward item, money, bind coin, VIP level and VIP rate.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nDayId = DataIn.GetUInt();
            // A new RewardItemElem is created on each decode, so a later decode never changes an
            // item handed out earlier.
            m_Item = new RewardItemElem();
            m_Item.doDecode(DataIn);
            m_nMoney = DataIn.GetUInt();
            m_nBindCoin = DataIn.GetUInt();
            m_nVipLevel = DataIn.GetUInt();
            m_nVipRate = DataIn.GetUInt();
        }
    }

    // 请求签到信息列表
    public class GameMsg_C2S_GetCheckInfo : GameMsgBase
    {
        public GameMsg_C2S_GetCheckInfo() : base(GameMsgType.MSG_C2S_GetCheckInInfo) { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    // 签到
    public class GameMsg_C2S_Check : GameMsgBase
    {
        /// <summary>
        /// Stays 0 unless the caller sets it before encoding, and the constructor also sets it to
        /// 0.
        /// </summary>
        public uint m_nDayId;

        public GameMsg_C2S_Check() : base(GameMsgType.MSG_C2S_Check)
        {
            m_nDayId = 0;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nDayId);
            return true;
        }
    }

    // 返回请求签到信息列表
    public class GameMsg_S2C_GetCheckInInfoResult : GameMsgBase
    {
        /// <summary>
        /// Has no initializer, so it is null until doDecode runs.
        /// </summary>
        public string m_strHelp;
        public uint m_nNowTime;
        public uint m_nDayID;
        public uint m_nCheckInTime;
        public ushort m_nDays;
        public List<SigninParam> m_DailyAwards = new List<SigninParam>();
        public GameMsg_S2C_GetCheckInInfoResult() : base(GameMsgType.MSG_S2C_GetCheckInInfoResult) { }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCheckInInfoResult();
        }

        /// <summary>
        /// Reads the help string, three uint times or ids, and a ushort day count, then that many
        /// SigninParam entries. With a count of 3, three entries are decoded in stream order.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strHelp = DataIn.GetPerfixString();
            m_nNowTime = DataIn.GetUInt();
            m_nDayID = DataIn.GetUInt();
            m_nCheckInTime = DataIn.GetUInt();
            m_nDays = DataIn.GetUShort();
            // Clearing first makes a repeated decode replace the award list instead of appending
            // to it.
            m_DailyAwards.Clear();
            for (int j = 0; j < m_nDays; j++)
            {
                SigninParam SigninParam = new SigninParam();
                SigninParam.doDecode(DataIn);

                m_DailyAwards.Add(SigninParam);
            }
            return true;
        }
    }

    // 签到成功
    public class GameMsg_S2C_CheckInSuc : GameMsgBase
    {
        public uint m_nDayId;
        public RewardItemElem m_Item;
        public uint m_nMoney = 0;
        public uint m_nBindCoin = 0;

        public GameMsg_S2C_CheckInSuc() : base(GameMsgType.MSG_S2C_CheckInSuc) { }

        /// <summary>
        /// Reads the same first four fields as SigninParam (day id, item, money, bind coin) but not
        /// the VIP fields.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nDayId = DataIn.GetUInt();
            m_Item = new RewardItemElem();
            m_Item.doDecode(DataIn);
            m_nMoney = DataIn.GetUInt();
            m_nBindCoin = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CheckInSuc();
        }
    }


    // 签到失败
    public class GameMsg_S2C_CheckInFail : GameMsgBase
    {
        public uint m_ErrorId;

        public GameMsg_S2C_CheckInFail() : base(GameMsgType.MSG_S2C_CheckInFail) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The error id is the only field in the failure body.
            m_ErrorId = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CheckInFail();
        }
    }
    public class GameMsg_S2C_GetCheckInVipReissue : GameMsgBase
    {
        public GameMsg_S2C_GetCheckInVipReissue() : base(GameMsgType.MSG_S2C_GetCheckInVipReissue) { }

        /// <summary>
        /// This message has no body, so decode consumes nothing and reports success.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCheckInVipReissue();
        }
    }
}
