/*
 * Turns pose replies from the server into PoseData changes. A full unlocked-list push replaces the
 * set through UpdateUnlockedPose, which marks IDs not held before as new. A single unlock answer
 * either adds that one pose or shows an OK tip box with the failure text.
 */
using PrideLor.Client.Network;
using PrideLor.Client.Network.Pose;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;

namespace PrideLor.Client.Logic.Pose
{
    /// <summary>
    /// Routes the pose unlock answers and unlocked-list pushes into PoseData.
    /// </summary>
    public class PoseLogic : BaseLogic
    {
        public PoseLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static PoseLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new PoseLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateUnlockedPose, OnUpdateUnlockedPose);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UnlockPoseRes, OnUnlockPoseRes);
        }

        private void OnUpdateUnlockedPose(GameMsgBase msg)
        {
            GameMsg_S2C_UpdateUnlockedPose response = msg as GameMsg_S2C_UpdateUnlockedPose;
            if (response != null)
            {
                // A null m_UnlockedPoseArr empties the unlocked set (SetUnlocked clears and
                // returns) and leaves the new list as it was.
                PoseData.UpdateUnlockedPose(response.m_Info.m_UnlockedPoseArr);
            }
        }

        private void OnUnlockPoseRes(GameMsgBase msg)
        {
            GameMsg_S2C_UnlockPoseRes response = msg as GameMsg_S2C_UnlockPoseRes;
            if (response == null)
            {
                return;
            }
            // Only the Success code unlocks; every other result byte takes the failure branch.
            if (response.m_nResult == (byte)PrideLor.Client.Common.UnlockPoseRes.Success)
            {
                // AddUnlockedPose marks the pose new only when it was not unlocked before, so a
                // repeated success for the same ID changes nothing.
                PoseData.AddUnlockedPose(response.m_PoseId);
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Pose_UnlockFail"), null);
            }
        }
    }
}
