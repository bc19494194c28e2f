/*
 * Defines the base type for pose unlock rules and a lazily created singleton that builds those
 * rules by type. Each PoseUnlockType is registered once with a factory. GetPostUnLockInfo calls
 * that factory on every request, sets UnlockType on the new object and hands it back for the
 * caller to Load.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Data.Pose
{
    /// <summary>
    /// 解锁Pose类型的基类，是所有其他类型解锁的基类
    /// </summary>
    public abstract class PoseUnLockInfoBase : IXQFileLoadable
    {
        #region Member
        private PoseUnlockType m_UnlockType;
        #endregion

        #region Public Method
        public abstract uint TotalCount
        {
            get;
        }

        /// <summary>
        /// Implementations read their own fields from the stream and return false when the stream
        /// is null or not open.
        /// </summary>
        public abstract bool Load(XQFileStream file);

        //阻止通过New的方式实例化对象，只能通过PoseUnLockInfoMgr单例类获取
        protected PoseUnLockInfoBase()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Set by PoseUnLockInfoMgr when it creates the object.
        /// </summary>
        public PoseUnlockType UnlockType
        {
            get { return m_UnlockType; }
            set { m_UnlockType = value; }
        }
        #endregion
    }

    /// <summary>
    /// Pose单例类
    /// </summary>
    public class PoseUnLockInfoMgr
    {
        #region Mamber
        private Dictionary<PoseUnlockType, CallbackReturn<PoseUnLockInfoBase>> m_InstanceDic;
        #endregion

        #region Public Method

        private static PoseUnLockInfoMgr m_Instance = null;

        public PoseUnLockInfoMgr()
        {
        }

        private static PoseUnLockInfoMgr Instance
        {
            get
            {
                // The first access builds the instance and registers the factories, so a lookup
                // never sees an empty table.
                if (null == m_Instance)
                {
                    m_Instance = new PoseUnLockInfoMgr();
                    m_Instance.RegistPoseUnLockValue();
                }
                return m_Instance;
            }
        }

        public static PoseUnLockInfoBase GetPostUnLockInfo(PoseUnlockType type)
        {
            PoseUnLockInfoMgr instance = Instance;
            if (null == instance)
            {
                Debug.LogError("PoseUnLockInfoMgr.GetPostUnLockInfo ");
                return null;
            }
            return instance.GetPostUnLockInstance(type);
        }

        private PoseUnLockInfoBase GetPostUnLockInstance(PoseUnlockType type)
        {
            if (null != m_InstanceDic  && m_InstanceDic.ContainsKey(type))
            {
                CallbackReturn<PoseUnLockInfoBase> callback = m_InstanceDic[type];
                if (null != callback)
                {
                    // Each call creates a new object, so different pose records never share unlock
                    // data.
                    PoseUnLockInfoBase obj = callback();
                    obj.UnlockType = type;
                    return obj;
                }
            }
            // A type with no registered factory yields null.
            return null;
        }
        #endregion

        #region Private Method
        private void RegistPoseUnLockValue()
        {
            m_InstanceDic = new Dictionary<PoseUnlockType, CallbackReturn<PoseUnLockInfoBase>>();
            AddProductLine(PoseUnlockType.None, PoseUnLockNone.CreateInstance);
            AddProductLine(PoseUnlockType.StarShowLevel, PoseUnLockByModelLevel.CreateInstance);
            AddProductLine(PoseUnlockType.Item, PoseUnlockByItem.CreateInstance);
        }

        private void AddProductLine(PoseUnlockType type, CallbackReturn<PoseUnLockInfoBase> instanceCB)
        {
            // A second registration for the same type is ignored, so the first factory stays in
            // effect.
            if (null != m_InstanceDic && !m_InstanceDic.ContainsKey(type))
                m_InstanceDic.Add(type, instanceCB);
        }
        #endregion
    }
}
