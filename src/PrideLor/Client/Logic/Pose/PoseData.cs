using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Pose;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Pose;
using static PrideLor.Client.Data.StaticData;

namespace PrideLor.Client.Logic.Pose
{
    /// <summary>
    /// The poses the own role has unlocked, and those unlocked since entering the world (shown as
    /// new until used).
    /// </summary>
    public class PoseData
    {
        private static HashSet<byte> s_UnlockedPose = new HashSet<byte>();
        private static List<byte> s_NewPose = new List<byte>();

        /// <summary>
        /// Reads the unlocked poses from the role data block sent on entering the world.
        /// </summary>
        public static void SerializePoseData(NetReadBuffer DataIn)
        {
            s_UnlockedPose.Clear();
            s_NewPose.Clear();
            if (DataIn == null)
            {
                return;
            }
            UnLockPoseInfo info = new UnLockPoseInfo();
            info.doDecode(DataIn);
            SetUnlocked(info.m_UnlockedPoseArr, false);
        }

        /// <summary>
        /// Replaces the unlocked list; poses not unlocked before are marked new.
        /// </summary>
        public static void UpdateUnlockedPose(byte[] unlockedPose)
        {
            SetUnlocked(unlockedPose, true);
        }

        public static void AddUnlockedPose(byte poseId)
        {
            if (s_UnlockedPose.Add(poseId) && !s_NewPose.Contains(poseId))
            {
                s_NewPose.Add(poseId);
            }
        }

        private static void SetUnlocked(byte[] unlockedPose, bool markNew)
        {
            HashSet<byte> old = new HashSet<byte>(s_UnlockedPose);
            s_UnlockedPose.Clear();
            if (unlockedPose == null)
            {
                return;
            }
            for (int i = 0; i < unlockedPose.Length; i++)
            {
                byte id = unlockedPose[i];
                s_UnlockedPose.Add(id);
                if (markNew && !old.Contains(id) && !s_NewPose.Contains(id))
                {
                    s_NewPose.Add(id);
                }
            }
        }

        /// <summary>
        /// Poses with no unlock requirement are always unlocked.
        /// </summary>
        public static bool IsUnlockPos(PoseInfo info)
        {
            if (info == null)
            {
                return false;
            }
            if (info.UnlockType == PoseUnlockType.None)
            {
                return true;
            }
            return s_UnlockedPose.Contains(info.PoseId);
        }

        public static bool IsNew(byte poseId)
        {
            return s_NewPose.Contains(poseId);
        }

        public static void RemoveFromNewList(byte poseId)
        {
            s_NewPose.Remove(poseId);
        }

        public static void SendUnlockPose(byte poseId)
        {
            GameMsg_C2S_UnlockPose msg = new GameMsg_C2S_UnlockPose();
            msg.m_PoseId = poseId;
            NetworkMgr.SendMsg(msg);
        }

        /// <summary>
        /// The poses of the main player's sex; an empty list when there is no main player.
        /// </summary>
        public static List<PoseInfo> GetMainPlayerPoseList()
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player == null || player.RoleAttr == null)
            {
                return new List<PoseInfo>();
            }
            Sex_Type sex = player.RoleAttr.IsBoy ? Sex_Type.Male : Sex_Type.Female;
            List<PoseInfo> list = PoseMgr.GetPoseList(sex);
            return list ?? new List<PoseInfo>();
        }

        public static void ClearData()
        {
            s_UnlockedPose.Clear();
            s_NewPose.Clear();
        }
    }
}
