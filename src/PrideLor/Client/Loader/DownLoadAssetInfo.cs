/*
 * Holds one asset's download details as public fields set directly: name, size, MD5 string, file
 * URL, owning config name and an optional callback.
 */
using UnityEngine;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// 下载时保存资源的实体类
    /// </summary>
    public class DownLoadAssetInfo
    {
        public string m_strName = string.Empty;
        public long  m_nSize;
        public string m_strMD5 = string.Empty;
        public string m_strFileUrl = string.Empty;
        public string m_strBelongConfig = string.Empty;
        public PrideLor.Client.Common.Callback<object> m_callBack = null;
    }
}
