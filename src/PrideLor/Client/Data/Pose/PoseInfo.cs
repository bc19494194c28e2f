/*
 * Describes poses and the rule that unlocks each one, read from a binary stream.
 * PoseInfoParam.Load reads one record: a pose id, icon and animation names for a boy and a girl,
 * then an unlock type byte that picks an unlock object from PoseUnLockInfoMgr, and that object
 * reads its own trailing fields. A boy or girl PoseInfo is built only when both of its strings are
 * present, and the two share one unlock object. The unlock subclasses differ in what they read and
 * in what TotalCount reports: zero, a level, or an item total.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Pose
{
    /// <summary>
    /// 单一pose动作文件解析类
    /// </summary>
    public class PoseInfo
    {
        #region Member
        private byte m_nPoseID;
        private string m_StrIcon;
        private string m_StrAniName;
        private PoseUnLockInfoBase m_UnlockInfo;
        #endregion

        #region Public Method
        /// <summary>
        /// Stores the values as given; unlockInfo may be null, and the Count and UnlockType
        /// properties handle that case.
        /// </summary>
        public PoseInfo(byte poseID, string strIcon, string strAniName, PoseUnLockInfoBase unlockInfo)
        {
            m_nPoseID = poseID;
            m_StrIcon = strIcon;
            m_StrAniName = strAniName;
            m_UnlockInfo = unlockInfo;
        }
        #endregion

        #region Properties

        public byte PoseId
        {
            get { return m_nPoseID; }
        }

        public string StrIcon
        {
            get { return m_StrIcon; }
        }

        public string StrAniName
        {
            get { return m_StrAniName; }
        }

        public PoseUnLockInfoBase UnlockInfo
        {
            get { return m_UnlockInfo; }
        }

        /// <summary>
        /// Passes through the unlock object's TotalCount: 0 for PoseUnLockNone, the level for
        /// PoseUnLockByModelLevel, or 3 + 2 = 5 for an item unlock that needs counts 3 and 2. It
        /// returns 0 when there is no unlock object.
        /// </summary>
        public uint Count
        {
            get
            {
                if (null != m_UnlockInfo)
                {
                    return m_UnlockInfo.TotalCount;
                }
                return 0;
            }
        }

        /// <summary>
        /// Falls back to PoseUnlockType.None when there is no unlock object, so callers can branch
        /// on it without a null check.
        /// </summary>
        public PoseUnlockType UnlockType
        {
            get
            {
                if (null != m_UnlockInfo)
                {
                    return m_UnlockInfo.UnlockType;
                }
                return PoseUnlockType.None;
            }
        }

        #endregion
    }

    /// <summary>
    /// 单一Pose文件号的2个结构体
    /// 付费文件后可扩展至多个结构体
    /// </summary>
    public class PoseInfoParam : IXQFileLoadable
    {
        #region Member
        private PoseInfo m_BoyPoseInfo;
        private PoseInfo m_GirlPoseInfo;
        #endregion

        #region Properties

        public PoseInfo BoyPoseInfo
        {
            get { return m_BoyPoseInfo; }
        }

        public PoseInfo GirlPoseInfo
        {
            get { return m_GirlPoseInfo; }
        }
        #endregion

        #region Method
        public bool Load(XQFileStream file)
        {
            if (null != file && file.IsOpen())
            {
                byte nPoseID = file.ReadByte();
                string strBoyIcon = file.ReadString();
                string strGirlIcon = file.ReadString();
                string strBoyAniName = file.ReadString();
                string strGirlAniName = file.ReadString();

                // The byte must match a registered type (None, StarShowLevel or Item); for any
                // other value GetPostUnLockInfo returns null and the Load call below throws
                // NullReferenceException.
                PoseUnlockType type = (PoseUnlockType)file.ReadByte();
                PoseUnLockInfoBase unlockBase = PoseUnLockInfoMgr.GetPostUnLockInfo(type);
                // The unlock fields follow the strings in the stream, so they are read before
                // either PoseInfo is built; this keeps the stream at the next record even when
                // both sexes are skipped.
                unlockBase.Load(file);

                //男
                if (!string.IsNullOrEmpty(strBoyIcon) && !string.IsNullOrEmpty(strBoyAniName))
                {
                    // An empty icon or animation name leaves this sex without the pose, and
                    // PoseInfoMgr.AddPoseInfo ignores the resulting null.
                    m_BoyPoseInfo = new PoseInfo(nPoseID, strBoyIcon, strBoyAniName, unlockBase);
                }
                else
                {
                    // Clearing matters because PoseInfoMgr reuses one PoseInfoParam for every
                    // record; without it, a boy pose from an earlier record would be added again.
                    m_BoyPoseInfo = null;
                }

                //女
                if (!string.IsNullOrEmpty(strGirlIcon) && !string.IsNullOrEmpty(strGirlAniName))
                {
                    // Both PoseInfo objects hold the same unlockBase instance, so both sexes share
                    // one set of unlock data for the pose.
                    m_GirlPoseInfo = new PoseInfo(nPoseID, strGirlIcon, strGirlAniName, unlockBase);
                }
                else
                {
                    m_GirlPoseInfo = null;
                }
                return true;
            }
            return false;
        }
        #endregion
    }

    /// <summary>
    /// 默认解锁
    /// </summary>
    public class PoseUnLockNone : PoseUnLockInfoBase
    {
        #region Public Method

        public PoseUnLockNone()
        { }

        public override uint TotalCount
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Reads and discards one uint, which moves the stream past this record's unlock field;
        /// PoseUnLockByModelLevel reads a field of the same width as its level.
        /// </summary>
        public override bool Load(XQFileStream file)
        {
            if (null != file && file.IsOpen())
            {
                file.ReadUInt();
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Factory that PoseUnLockInfoMgr registers; the manager sets UnlockType, not this method.
        /// </summary>
        public static PoseUnLockInfoBase CreateInstance()
        {
            return new PoseUnLockNone();
        }
    }

    /// <summary>
    /// 通过明星秀级数解锁
    /// </summary>
    public class PoseUnLockByModelLevel : PoseUnLockInfoBase
    {
        #region Member
        /// <summary>
        /// 明星秀级数
        /// </summary>
        private uint m_Level;
        #endregion

        #region Public Method

        public PoseUnLockByModelLevel()
        { }

        public override uint TotalCount
        {
            get
            {
                return m_Level;
            }
        }

        public override bool Load(XQFileStream file)
        {
            if (null != file && file.IsOpen())
            {
                // The level is stored as read and is also what TotalCount reports.
                m_Level = file.ReadUInt();
                return true;
            }
            return false;
        }
        #endregion

        public static PoseUnLockInfoBase CreateInstance()
        {
            return new PoseUnLockByModelLevel();
        }
    }

    /// <summary>
    /// 通过物品解锁
    /// </summary>
    public class PoseUnlockByItem : PoseUnLockInfoBase
    {
        #region Member
        /// <summary>
        /// 解锁所需物品
        /// </summary>
        private List<Item.CItemReward> m_RequireItem;

        /// <summary>
        /// 物品ID列表
        /// </summary>
        private List<uint> m_ItemIdList;

        /// <summary>
        /// 解锁道具总计
        /// </summary>
        private ushort m_nTotalCount;
        #endregion

        #region Public Method

        public PoseUnlockByItem()
        { }

        public List<Item.CItemReward> RequireItemList
        {
            get { return m_RequireItem; }
        }

        public override uint TotalCount
        {
            get
            {
                return m_nTotalCount;
            }
        }

        public List<uint> ItemIdList
        {
            get { return m_ItemIdList; }
        }

        /// <summary>
        /// The layout is a ushort count followed by that many CItemReward entries. Both lists and
        /// the total are rebuilt on each call, so nothing carries over from an earlier load.
        /// </summary>
        public override bool Load(XQFileStream file)
        {
            if (null != file && file.IsOpen())
            {
                Item.CItemReward reward = null;
                m_RequireItem = new List<Item.CItemReward>();
                m_ItemIdList = new List<uint>();
                m_nTotalCount = 0;

                ushort nNum = file.ReadUShort();
                for (ushort i = 0; i < nNum; ++i)
                {
                    reward = new Item.CItemReward();
                    reward.Load(file);
                    m_RequireItem.Add(reward);
                    m_ItemIdList.Add(reward.ItemId);
                    // The total is held in a ushort, so rewards with counts 3 and 2 give 5, and in
                    // an unchecked context a sum above 65535 wraps around.
                    m_nTotalCount += reward.Count;
                }
                return true;
            }
            return false;
        }
        #endregion

        public static PoseUnLockInfoBase CreateInstance()
        {
            return new PoseUnlockByItem();
        }
    }

}
