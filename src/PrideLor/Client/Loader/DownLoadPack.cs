using System.Text;
using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// One queued download and, once AssetReady, its bytes (null when it could not be fetched).
    /// </summary>
    public class DownLoadPack
    {
        public DownLoadAssetInfo AssetInfo = new DownLoadAssetInfo();
        public DownLoadAssetType AssetType = DownLoadAssetType.None;
        public object ExData = null;
        public bool AssetReady = false;
        public byte[] DataBytes = null;
        public AssetBundle Bundle = null;
        public AudioClip Audio = null;

        public string AssetText
        {
            get { return DataBytes == null ? null : Encoding.UTF8.GetString(DataBytes); }
        }
    }
}
