/*
 * Builds the in-memory pose catalogue from a binary stream and answers queries by sex and pose id.
 * Load reads a ushort record count and parses every record with one reused PoseInfoParam. It hands
 * the boy and girl PoseInfo to AddPoseInfo, which fills two lazily created caches: a per-sex list
 * in load order and a dictionary keyed by sex plus pose id. GetPoseList and GetPoseByID return
 * null until something has been added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Pose
{
    /// <summary>
    /// 所有Pose文件内容解析类单例类
    /// </summary>
    public class PoseInfoMgr : StaticDataMgrBase
    {
        #region Member
        private Dictionary<Sex_Type, List<PoseInfo>> m_PoseInfoListDic;
        private Dictionary<PoseInfoSearchKey, PoseInfo> m_PoseInfoDic;
        #endregion
        #region Method

        public bool Load(XQFileStream file)
        {
            if (null != file && file.IsOpen())
            {
                // The existing caches are not cleared, so a second Load adds to what is already
                // there.
                ushort nListCount = file.ReadUShort();
                PoseInfoParam param = new PoseInfoParam();
                PoseInfo info = null;
                for (ushort i = 0; i < nListCount; ++i)
                {
                    // For a record whose boy or girl strings were empty, that PoseInfo is null,
                    // and AddPoseInfo skips it.
                    param.Load(file);

                    info = param.BoyPoseInfo;
                    AddPoseInfo(info, Sex_Type.Male);

                    info = param.GirlPoseInfo;
                    AddPoseInfo(info, Sex_Type.Female);
                }
                // The stream is closed after the last record, so the caller must not reuse it.
                file.Close();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 添加Pose到列表及缓存
        /// </summary>
        /// <param name="info"></param>
        /// <param name="sex_Type"></param>
        private void AddPoseInfo(PoseInfo info, Sex_Type sex_Type)
        {
            if (null != info)
            {
                List<PoseInfo> list = null;
                if (null == m_PoseInfoDic)
                {
                    m_PoseInfoDic = new Dictionary<PoseInfoSearchKey, PoseInfo>();
                }
                PoseInfoSearchKey key;
                key.m_SexType = sex_Type;
                key.m_PoseId = info.PoseId;
                // The first pose loaded for a given sex and id is the one lookups return. A later
                // record with the same id is still appended to the list below, because each record
                // yields a new PoseInfo object.
                if (!m_PoseInfoDic.ContainsKey(key))
                {
                    m_PoseInfoDic.Add(key, info);
                }

                if (null == m_PoseInfoListDic)
                {
                    m_PoseInfoListDic = new Dictionary<Sex_Type, List<PoseInfo>>();
                }
                if (!m_PoseInfoListDic.ContainsKey(sex_Type))
                {
                    m_PoseInfoListDic.Add(sex_Type, new List<PoseInfo>());
                }
                else if (null == m_PoseInfoListDic[sex_Type])
                {
                    m_PoseInfoListDic[sex_Type] = new List<PoseInfo>();
                }
                list = m_PoseInfoListDic[sex_Type];
                // Contains compares by reference because PoseInfo does not override Equals, so
                // this only stops the same object from being added twice.
                if (!list.Contains(info))
                {
                    list.Add(info);
                }
                if (null == m_PoseInfoDic)
                {
                    m_PoseInfoDic = new Dictionary<PoseInfoSearchKey, PoseInfo>();
                }
            }
        }

        /// <summary>
        /// 按性别查询Pose列表
        /// </summary>
        /// <param name="sexType"></param>
        /// <returns></returns>
        public List<PoseInfo> GetPoseList(Sex_Type sexType)
        {
            // Returns the cached list itself, so a caller that changes it changes the catalogue;
            // returns null when no pose of that sex was loaded.
            if (null != m_PoseInfoListDic && m_PoseInfoListDic.ContainsKey(sexType))
            {
                return m_PoseInfoListDic[sexType];
            }
            return null;
        }

        /// <summary>
        /// Unlike GetPoseList, this never returns null. It builds a new list of animation names in
        /// load order, which is empty when nothing is loaded.
        /// </summary>
        public List<string> GetPoseAniNameList(Sex_Type sexType)
        {
            List<string> list =new List<string>();
            if (null != m_PoseInfoListDic && m_PoseInfoListDic.ContainsKey(sexType))
            {
                List<PoseInfo> dataList = m_PoseInfoListDic[sexType];
                if (null != dataList)
                {
                    for (int i = 0; i < dataList.Count; ++i)
                    {
                        list.Add(dataList[i].StrAniName);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 通过性别和ID检索Pose
        /// </summary>
        /// <param name="id"></param>
        /// <param name="sex"></param>
        /// <returns></returns>
        public PoseInfo GetPoseByID(byte id, Sex_Type sex)
        {
            if (null != m_PoseInfoDic)
            {
                PoseInfoSearchKey key;
                key.m_SexType = sex;
                key.m_PoseId = id;
                if (m_PoseInfoDic.ContainsKey(key))
                {
                    return m_PoseInfoDic[key];
                }
            }
            return null;
        }
        #endregion

        #region PoseInfoSearchKey
        /// <summary>
        /// Key equality comes from the default struct comparison of both fields, so the same pose
        /// id for male and female maps to separate entries.
        /// </summary>
        private struct PoseInfoSearchKey
        {
            public Sex_Type m_SexType;
            public byte m_PoseId;
        }
        #endregion

    }
}
