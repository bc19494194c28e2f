/*
 * Groups the online-reward, proprietary-reward, level-up, installer and gift messages. Online
 * reward: GameMsg_C2S_GetOnlineReward claims the current reward, and the success reply and the
 * update push both carry an OnLineRewardInfo for the next one. Level-up:
 * GameMsg_S2C_LevelUpRewardInfo carries normal and VIP rewards side by side. Gifts: the server
 * pushes a gift with GameMsg_S2C_SendGift or GameMsg_S2C_UpdateGiftInfo, the client claims it by
 * ID with GameMsg_C2S_GetGift, and GameMsg_S2C_GetGiftResult returns the outcome code.
 */
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// 下一个在线奖励信息结构
    /// </summary>
    public class OnLineRewardInfo
    {
        public ushort m_nIndex = 0;                            //当前在线奖励的序号 越大越靠后 可用来索引XML中的项
        public uint m_nRemainTime = 0;                         //在线奖励的倒计时剩余时间 待领取奖励时强制为0
        /// <summary>
        /// Reads the index as a ushort and then the remaining time as a uint.
        /// GameMsg_S2C_GetOnlineRewardSuc and GameMsg_S2C_UpdateOnlineRewardInfo both delegate to
        /// this method, so its order fixes both messages.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetUShort();
            m_nRemainTime = DataIn.GetUInt();
        }
    }

    public class GameMsg_C2S_GetOnlineReward : GameMsgBase
    {
        public GameMsg_C2S_GetOnlineReward()
            : base(GameMsgType.MSG_C2S_GetOnlineReward) { }
        /// <summary>
        /// The body is empty. The message type alone identifies the claim.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_GetOnlineRewardSuc : GameMsgBase
    {
        public ushort m_CurIndex = 0;  //刚刚获得的的奖励序号
        public OnLineRewardInfo m_NextInfo = new OnLineRewardInfo();        //下一个在线奖励的信息
        public GameMsg_S2C_GetOnlineRewardSuc()
            : base(GameMsgType.MSG_S2C_GetOnlineRewardSuc) { }

        /// <summary>
        /// The index just granted comes first, followed by the next reward's index and remaining
        /// time.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_CurIndex = DataIn.GetUShort();
            m_NextInfo.doDecode(DataIn);
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetOnlineRewardSuc();
        }
    }
    public class GameMsg_S2C_GetOnlineRewardFail : GameMsgBase
    {
        public string m_strErr = string.Empty;                  //错误信息
       
        public GameMsg_S2C_GetOnlineRewardFail()
            : base(GameMsgType.MSG_S2C_GetOnlineRewardFail) { }
			
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The failure body is one prefixed error string.
            m_strErr = DataIn.GetPerfixString();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetOnlineRewardFail();
        }
    }
    #region 5.26炼舞活动，专享Q点
    public class GameMsg_C2S_GetProprietaryReward : GameMsgBase
    {
        public GameMsg_C2S_GetProprietaryReward()
            : base(GameMsgType.MSG_C2S_GetProprietaryReward) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The body is empty. This message also has a factory, unlike the other
            // client-to-server messages in this document.
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetProprietaryReward();
        }
    }
    public class GameMsg_S2C_GetProprietaryRewardResult : GameMsgBase
    {
        public string strError = string.Empty;
        public GameMsg_S2C_GetProprietaryRewardResult()
            : base(GameMsgType.MSG_S2C_GetProprietaryRewardResult) { }

        /// <summary>
        /// The result is only an error string. No separate success flag is decoded, so callers can
        /// judge success only from this text.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            strError = DataIn.GetPerfixString();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetProprietaryRewardResult();
        }
    }
    #endregion
    /// <summary>
    /// 通知领取在在线时长的信息 MSG_S2C_UpdateOnlineRewardInfo
    /// </summary>
    public class GameMsg_S2C_UpdateOnlineRewardInfo : GameMsgBase
    {
        public OnLineRewardInfo m_NewInfo = new OnLineRewardInfo();
        public GameMsg_S2C_UpdateOnlineRewardInfo()
            : base(GameMsgType.MSG_S2C_UpdateOnlineRewardInfo) { }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The whole body is one OnLineRewardInfo, decoded in place into the existing object.
            m_NewInfo.doDecode(DataIn);
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateOnlineRewardInfo();
        }
    }

    /// <summary>
    /// 角色升级奖励道具 MSG_S2C_GetLevelUpRewardInfoRes
    /// </summary>
    public class GameMsg_S2C_LevelUpRewardInfo : GameMsgBase
    {
        public ushort m_nCurLevel = 0;           //升级奖励的等级
        public int m_nCurMoney = 0;              //升级奖励的充值币
        public int m_nCurBindMCoin = 0;          //升级奖励的绑定韩币
        public int m_nCurVIPMoney = 0;           //升级奖励的VIP身份的充值币
        public int m_nCurVIPBindMCoin = 0;       //升级奖励的VIP身份的绑定韩币
        public List<RewardItemElem> m_CurRewardList = new List<RewardItemElem>();  //升级奖励的非VIP用户道具列表
        public List<RewardItemElem> m_CurVIPRewardList = new List<RewardItemElem>(); //升级奖励的VIP身份的道具列表
        
        public GameMsg_S2C_LevelUpRewardInfo()
            : base(GameMsgType.MSG_S2C_GetLevelUpRewardInfoRes) { }
        /// <summary>
        /// The layout is level ushort, money int, bound coin int, then a counted normal item list.
        /// After that come VIP money int, VIP bound coin int and a counted VIP item list. The
        /// normal list must be fully consumed before the VIP values line up.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurLevel = DataIn.GetUShort();
            m_nCurMoney = DataIn.GetInt();
            m_nCurBindMCoin = DataIn.GetInt();
            // Both lists are cleared before filling, so a repeated decode replaces the rewards
            // instead of appending to them.
            m_CurRewardList.Clear();
			ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; ++i)
            {
                RewardItemElem itemElem = new RewardItemElem();
                itemElem.doDecode(DataIn);
                m_CurRewardList.Add(itemElem);
            }
            m_nCurVIPMoney = DataIn.GetInt();
            m_nCurVIPBindMCoin = DataIn.GetInt();

            m_CurVIPRewardList.Clear();
            // The same count variable is reused for the VIP list. It is refreshed here from the
            // stream, not carried over from the normal list.
            nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; ++i)
            {
                RewardItemElem itemElem = new RewardItemElem();
                itemElem.doDecode(DataIn);
                m_CurVIPRewardList.Add(itemElem);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_LevelUpRewardInfo();
        }
    }

    /// <summary>
    /// 服务器要求新客户端安装程序
    /// </summary>
    public class GameMsg_S2C_UpgradeInstanller : GameMsgBase
    {
        public GameMsg_S2C_UpgradeInstanller()
            : base(GameMsgType.MSG_S2C_UpgradeInstanller) { }
        /// <summary>
        /// No payload is read. Arrival of the message is the whole signal.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpgradeInstanller();
        }
    }

    /// <summary>
    /// 送礼系统 MSG_S2C_SendGift MSG_S2C_UpdateGiftInfo  MSG_S2C_GetGiftResult
    /// </summary>
    public class GameMsg_S2C_SendGift : GameMsgBase
    {
        public int m_nGiftID = 0;      //掉落礼包配置ID
        public int m_nRewardMoney = 0;  //赠送积分
        public string m_strMessage = string.Empty; //赠送信息
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>(); //道具列表
        public GameMsg_S2C_SendGift()
            : base(GameMsgType.MSG_S2C_SendGift) { }
        /// <summary>
        /// The layout is gift ID int, reward money int, message string, then a ushort-counted item
        /// list. The list is cleared first.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nGiftID = DataIn.GetInt();
            m_nRewardMoney = DataIn.GetInt();
            m_strMessage = DataIn.GetPerfixString();
            m_RewardList.Clear();
			ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; ++i)
            {
                RewardItemElem itemElem = new RewardItemElem();
                itemElem.doDecode(DataIn);
                m_RewardList.Add(itemElem);
            }
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendGift();
        }
    }
    public class GameMsg_S2C_UpdateGiftInfo : GameMsgBase
    {
        public int m_nIndexID = 0;      //服务器系统与客户端交互的ID
        public int m_nGiftID = 0;       //礼包ID
        public uint m_nExpiredTime = 0;   //过期时间时间戳 单位：秒
        public int m_nRewardMoney = 0;  //赠送积分
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>(); //道具列表
        public GameMsg_S2C_UpdateGiftInfo()
            : base(GameMsgType.MSG_S2C_UpdateGiftInfo) { }
        /// <summary>
        /// This body differs from the one in SendGift. An index ID int comes first, and an expiry
        /// uint in seconds comes after the gift ID. No message string is present. The item list is
        /// cleared before being refilled.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nIndexID = DataIn.GetInt();
            m_nGiftID = DataIn.GetInt();
            m_nExpiredTime = DataIn.GetUInt();
            m_nRewardMoney = DataIn.GetInt();
            m_RewardList.Clear();
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; ++i)
            {
                RewardItemElem itemElem = new RewardItemElem();
                itemElem.doDecode(DataIn);
                m_RewardList.Add(itemElem);
            }
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateGiftInfo();
        }
    }
    public class GameMsg_C2S_GetGift : GameMsgBase
    {
        public int m_nIndex = 0;      // 要领取的礼包的ID
        public GameMsg_C2S_GetGift()
            : base(GameMsgType.MSG_C2S_GetGift) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The body is one int identifying the gift to claim. GameMsg_S2C_GetGiftResult decodes
            // an ID of the same width.
            DataOut.PutInt(m_nIndex);
            return true;
        }
    }
    public class GameMsg_S2C_GetGiftResult : GameMsgBase
    {
        /// <summary>
        /// The enum is private and its underlying type is byte. m_nResult, however, is decoded as
        /// an int and stays an int, so code outside this class compares it against raw numbers 0 to
        /// 4.
        /// </summary>
        private enum EGetGiftResult : byte
        {
            EGetGiftResult_Success = 0,  //0成功
            EGetGiftResult_Error = 1,    //错误
            EGetGiftResult_DoNotHav = 2, //并不存在这样的礼包
            EGetGiftResult_Expired = 3,  //礼包过期
            EGetGiftResult_GiftEmpty = 4,//礼包抽奖结果为空 连续十次导致
        }
        public int m_nIndexID = 0;      //领取的礼包的ID
        public int m_nResult = 0;       //领取结果 1失败
        public GameMsg_S2C_GetGiftResult()
            : base(GameMsgType.MSG_S2C_GetGiftResult) { }
        /// <summary>
        /// The body is the ID int followed by the result int.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nIndexID = DataIn.GetInt();
            m_nResult = DataIn.GetInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetGiftResult();
        }
    }
}
