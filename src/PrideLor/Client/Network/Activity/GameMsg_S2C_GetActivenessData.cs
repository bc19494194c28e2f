/*
 * Defines the activeness exchange. GameMsg_C2S_GetActivenessData asks for the data with an empty
 * body. GameMsg_S2C_GetActivenessDataRes returns the daily total, a counted list of reward tiers
 * and a counted list of earning conditions, decoded through ActivenessRewardInfo and
 * ActivenessItemInfo. GameMsg_C2S_GetActivenessReward claims one tier by its ushort index.
 * GameMsg_S2C_GetActivenessRewardRes returns that index with a success flag and an error text.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// 活跃度数据结构
    /// </summary>
    public class ActivenessRewardInfo
    {
        /// <summary>
        /// The list is created here so that doDecode can append to it without checking for null.
        /// </summary>
        public ActivenessRewardInfo()
        {
            RewardElemList = new List<RewardItemElem>();
        }

        public ushort Index { get; private set; }               //序号

        public uint MinActiveness { get; private set; }         //最小值

        public bool Recived { get; set; }                       //是否已领取

        public List<RewardItemElem> RewardElemList { get; private set; }    //奖励

        public uint Money { get; private set; }                 //充值币

        public uint BindMCoin { get; private set; }             //绑定韩元

        public void doDecode(NetReadBuffer dataIn)
        {
            // The wire order is index ushort, threshold uint, claimed bool, ushort item count and
            // items, then money uint and bound-coin uint.
            Index = dataIn.GetUShort();
            MinActiveness = dataIn.GetUInt();
            Recived = dataIn.GetBool();
			ushort count = dataIn.GetUShort();
            // Items are appended. The list is not cleared, so decoding one instance twice doubles
            // its rewards.
            for (ushort i = 0; i < count; i++)
            {
                RewardItemElem itemData = new RewardItemElem();
                itemData.doDecode(dataIn);
                RewardElemList.Add(itemData);
            }
            Money = dataIn.GetUInt();
            BindMCoin = dataIn.GetUInt();
        }
    }

    /// <summary>
    /// 赚取活跃度项数据结构
    /// </summary>
    public class ActivenessItemInfo
    {
        /// <summary>
        /// Condition reads as None until doDecode has run.
        /// </summary>
        public ActivenessItemInfo()
        {
            Condition = EActivenessCondition.None;
        }

        public EActivenessCondition Condition { get; private set; }   //活跃度条件

        public uint MinValue { get; private set; }

        public uint CurrentValue { get; private set; }

        public uint ActivenessValue { get; private set; }

        public string Detail { get; private set; }

        public void doDecode(NetReadBuffer dataIn)
        {
            // The byte is cast directly to the enum. A value with no named member keeps its number
            // and matches no named case.
            Condition = (EActivenessCondition)dataIn.GetByte();
            MinValue = dataIn.GetUInt();
            CurrentValue = dataIn.GetUInt();
            ActivenessValue = dataIn.GetUInt();
            // Detail is the last field, a prefixed string. It is null until decoded, because the
            // constructor does not set it.
            Detail = dataIn.GetPerfixString();
        }
    }

    public class GameMsg_C2S_GetActivenessData : GameMsgBase
    {
        public GameMsg_C2S_GetActivenessData() :
            base(GameMsgType.MSG_C2S_GetActivenessData)
        { }

        /// <summary>
        /// The body is empty. The message type alone carries the request.
        /// </summary>
        public override bool doEncode(NetWriteBuffer dataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_GetActivenessDataRes : GameMsgBase
    {
        public GameMsg_S2C_GetActivenessDataRes() :
            base(GameMsgType.MSG_S2C_GetActivenessDataRes)
        {
            ActivenessList = new List<ActivenessItemInfo>();
            RewardList = new List<ActivenessRewardInfo>();
        }

        public ushort DayActiveness { get; private set; }    //每日累加的活跃度

        public List<ActivenessRewardInfo> RewardList { get; private set; }

        public List<ActivenessItemInfo> ActivenessList { get; private set; }

        /// <summary>
        /// The layout is the daily activeness ushort, then a ushort count with that many reward
        /// tiers, then a ushort count with that many condition items. Both lists are created in the
        /// constructor and only appended to here.
        /// </summary>
        public override bool doDecode(NetReadBuffer dataIn)
        {
            DayActiveness = dataIn.GetUShort();

            ushort rewardCount = dataIn.GetUShort();
            for (ushort i = 0; i < rewardCount; i++)
            {
                ActivenessRewardInfo rewardInfo = new ActivenessRewardInfo();
                rewardInfo.doDecode(dataIn);
                RewardList.Add(rewardInfo);
            }

            ushort activenessCount = dataIn.GetUShort();
            for (ushort i = 0; i < activenessCount; i++)
            {
                ActivenessItemInfo activenessItem = new ActivenessItemInfo();
                activenessItem.doDecode(dataIn);
                ActivenessList.Add(activenessItem);
            }

            return true;
        }

        /// <summary>
        /// A factory that returns a fresh, empty response, ready to be decoded.
        /// </summary>
        public static GameMsg_S2C_GetActivenessDataRes CreateMsg()
        {
            return new GameMsg_S2C_GetActivenessDataRes();
        }
    }

    public class GameMsg_C2S_GetActivenessReward : GameMsgBase
    {
        public GameMsg_C2S_GetActivenessReward() :
            base(GameMsgType.MSG_C2S_GetActivenessReward)
        { }

        public ushort Index { get; set; }     //奖项序号

        public override bool doEncode(NetWriteBuffer dataOut)
        {
            // The body is just the index, written as a ushort. The reply decodes an Index of the
            // same width first.
            dataOut.PutUShort(Index);
            return true;
        }
    }

    public class GameMsg_S2C_GetActivenessRewardRes : GameMsgBase
    {
        public GameMsg_S2C_GetActivenessRewardRes() :
            base(GameMsgType.MSG_S2C_GetActivenessRewardRes)
        { }

        public string Error { get; private set; }            //领取错误信息

        public ushort Index { get; private set; }            //奖项序号

        public bool Result { get; private set; }             //结果

        /// <summary>
        /// The order is index ushort, result bool, then the error string. The error string is read
        /// even when the result is true.
        /// </summary>
        public override bool doDecode(NetReadBuffer dataIn)
        {
            Index = dataIn.GetUShort();
            Result = dataIn.GetBool();
            Error = dataIn.GetPerfixString();
            return true;
        }

        public static GameMsg_S2C_GetActivenessRewardRes CreateMsg()
        {
            return new GameMsg_S2C_GetActivenessRewardRes();
        }
    }
}
