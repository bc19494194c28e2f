using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.DanceGroup;

namespace PrideLor.Client.Logic.DanceGroup
{
    /// <summary>
    /// Keeps the dance group fairy land config, state, dance result and drop in
    /// DanceGroupFairyData; the fairy windows handle the rest of the fairy messages themselves.
    /// </summary>
    public class DanceGroupFairyLogic : BaseLogic
    {
        public DanceGroupFairyLogic(NetMsgObserver netObserver) : base(netObserver)
        {
        }

        public static DanceGroupFairyLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new DanceGroupFairyLogic(netObserver);
        }

        private void OnFairyConfig(GameMsgBase msg)
        {
            GameMsg_S2C_FairyConfig config = msg as GameMsg_S2C_FairyConfig;
            if (config != null)
            {
                DanceGroupFairyData.SerializeFairyConfig(config);
            }
        }

        /// <summary>
        /// State 1 (Start) also carries the level in progress and its max score.
        /// </summary>
        private void OnFairyStateNotify(GameMsgBase msg)
        {
            GameMsg_S2C_FairyStateNotify notify = msg as GameMsg_S2C_FairyStateNotify;
            if (notify != null)
            {
                DanceGroupFairyData.m_FairyState = (FairyState)notify.m_nState;
                if (notify.m_nState == (byte)FairyState.Start && DanceGroupFairyData.m_nCurLevelId != notify.m_nCurLevel)
                {
                    DanceGroupFairyData.m_nCurLevelId = notify.m_nCurLevel;
                    DanceGroupFairyData.m_nCurLevelScore = 0;
                    DanceGroupFairyData.m_nCurLevelMaxScore = notify.m_nCurLevelMaxScore;
                }
            }
        }

        /// <summary>
        /// The level score after the dance is kept and the fairy score window is shown with the
        /// result; it waits there for the random drop.
        /// </summary>
        private void OnFairyDanceFinish(GameMsgBase msg)
        {
            GameMsg_S2C_FairyDanceFinish finish = msg as GameMsg_S2C_FairyDanceFinish;
            if (finish != null && finish.m_DanceResult != null)
            {
                DanceGroupFairyData.m_nCurLevelScore = (uint)finish.m_DanceResult.m_nLevelCurScore;
                DanceGroupFairyData.m_nCurLevelMaxScore = (uint)finish.m_DanceResult.m_nLevelMaxScore;
                UIMgr.ShowUISync(UIFlag.ui_dancegroup_fairy_score, finish.m_DanceResult);
            }
        }

        private void OnFairyRandomReward(GameMsgBase msg)
        {
            GameMsg_S2C_FairyRandomReward reward = msg as GameMsg_S2C_FairyRandomReward;
            if (reward != null)
            {
                DanceGroupFairyData.SerializeFairyRandomReward(reward);
            }
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLAND_CONFIG, new NetMsgProcessor(this.OnFairyConfig));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLandStateNotify, new NetMsgProcessor(this.OnFairyStateNotify));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLAND_END_DANCE_INFO, new NetMsgProcessor(this.OnFairyDanceFinish));
            base.NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_FAIRYLAND_END_RANDOMREWARD, new NetMsgProcessor(this.OnFairyRandomReward));
        }
    }
}
