using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using UnityEngine;


namespace PrideLor.Client.Loader
{
    public class TxtLoader
    {
        private  string m_AssetDir = string.Empty;
        private  string m_AssetWWWDir = string.Empty;
        private  string m_inAssetDir = string.Empty;
        private  string m_inAssetWWWDir = string.Empty;
        private  string m_netAssetDir = string.Empty;
        private byte[] m_txtBytes = null;
        private string m_FileName = string.Empty;       
        public byte[] TxtBytes { get { return m_txtBytes; } }      
        public TxtLoader(string assetDir, string assetWWWDir, string inAssetDir, string inAssetWWWDir, string netAssetDir, string fileName)
        {
            m_AssetDir = assetDir;
            m_AssetWWWDir = assetWWWDir;
            m_inAssetDir = inAssetDir;
            m_inAssetWWWDir = inAssetWWWDir;
            m_netAssetDir = netAssetDir;
            m_FileName = fileName;

        }       
        /// <summary>
        /// Coroutine that fills TxtBytes. It fetches the file from the network directory when the
        /// resource needs updating, and otherwise reads it locally. TxtBytes stays as it was if the
        /// download pack is null or the local read fails, so callers should check it for null after
        /// the coroutine ends.
        /// </summary>
        public IEnumerator LoadTxtConfig()
        {
			if (WWWDownLoaderConfig.CheckResNeedUpdate(m_FileName))
			{
				DownLoadPack downloadPack = WWWDownLoader.InsertDownLoad(m_FileName, m_netAssetDir + m_FileName, DownLoadAssetType.Text, null, null, PrideLor.Client.Common.DownLoadOrderType.AfterRunning);
				if (downloadPack != null)
				{
					// Polls once per frame until the queued download reports its asset ready.
					while (!downloadPack.AssetReady)
					{
						yield return null;
					}
					m_txtBytes = downloadPack.DataBytes;
				}
				//可以删除掉downloadPack
				WWWDownLoader.RemoveDownLoad(m_FileName);
			}
			else
			{
				string assetWWWPath = m_AssetWWWDir + m_FileName;
				string assetPath = m_AssetDir + m_FileName;
				// The existence check runs on the plain path, but the load uses the matching WWW
				// path. If the first directory lacks the file, both paths switch to the in-asset
				// directories.
				if (!System.IO.File.Exists(assetPath))
				{
					assetWWWPath = m_inAssetWWWDir + m_FileName;
					assetPath = m_inAssetDir + m_FileName;
				}
				{
					WWW www = null;
					using (www = new WWW(assetWWWPath))
					{
						// Wait for download to complete
						while (!www.isDone)
						{
							yield return null;
						}
						// On error, both messages are logged and no bytes are stored.
						if (www.error != null)
						{
							Debug.LogError(www.error);
							Debug.LogError("StaticData Load Error! AssetName : " + m_FileName);
						}
						else
						{
							m_txtBytes = www.bytes;
						}
						www.Dispose();
						www = null;
					}
				}
			}
        }
        /// <summary>
        /// Afterwards TxtBytes returns null until LoadTxtConfig runs again.
        /// </summary>
        public void ReleaseTxtLoader()
        {
            m_txtBytes = null;
        }
    }
}
