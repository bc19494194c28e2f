/*
 * Connects the two activeness server replies to ActivenessData. RegistNetMessage adds one handler
 * per message type on the observer given to the constructor. Each handler casts the message and
 * passes it to the matching static update, so handlers fire only once RegistNetMessage has run.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using UnityEngine;

namespace PrideLor.Client.Logic.Activeness
{
    public class ActivenessLogic : BaseLogic
    {
        #region Constructors

        public ActivenessLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        #endregion
        #region Methods

        public override void RegistNetMessage()
        {
            // Base registration runs first, then the two activeness handlers are added.
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetActivenessDataRes, OnGetActivenessInfoRes);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetActivenessRewardRes, OnGetActivenessRewardRes);
        }

        public static ActivenessLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new ActivenessLogic(netObserver);
        }

        private void OnGetActivenessInfoRes(GameMsgBase msg)
        {
            // The as cast yields null when the message is not this type; that case is logged and
            // never reaches ActivenessData.
            GameMsg_S2C_GetActivenessDataRes getActivenessInfoRes = msg as GameMsg_S2C_GetActivenessDataRes;
            if (null != getActivenessInfoRes)
            {
                ActivenessData.GetActivenessDataRes(getActivenessInfoRes);
            }
            else
            {
                Debug.LogError("GameMsg_S2C_GetActivenessDataRes is null !!");
            }
        }

        private void OnGetActivenessRewardRes(GameMsgBase msg)
        {
            GameMsg_S2C_GetActivenessRewardRes getActivenessReward = msg as GameMsg_S2C_GetActivenessRewardRes;
            if (null != getActivenessReward)
            {
                ActivenessData.GetActivenessRewardRes(getActivenessReward);
            }
            else
            {
                Debug.LogError("GameMsg_S2C_GetActivenessRewardRes is null !!");
            }
        }

        #endregion
    }
}
