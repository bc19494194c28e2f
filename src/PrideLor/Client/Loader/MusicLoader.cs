using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;

namespace PrideLor.Client.Loader
{
    public class MusicLoader
    {
        /// <summary>
        /// Set by Realease. A load that finishes afterwards checks it, releases the clip it just
        /// received, and then clears the flag.
        /// </summary>
        private bool			m_IsReleased;
		/// <summary>
		/// Set when a load attempt ends, even if WWW reported an error; other loaders for the same
		/// name wait on it.
		/// </summary>
		private bool			m_IsReady;
        private string          m_strFileName;
        private AudioClip       m_ac;

		/// <summary>
		/// Holds, for each FileName without its extension, the loader that took the local-file
		/// path. Realease removes the entry.
		/// </summary>
		private static Dictionary<string, MusicLoader> mMusicMap = new Dictionary<string, MusicLoader>();

        private string          m_extensionFmt = "";
        private AudioType       m_extensionType = AudioType.UNKNOWN;

		#region 需要供外部访问的路口
		public AudioClip audioClip
        {
            get
            {
                return m_ac;
            }
            set
            {
				m_ac = value;
            }
        }

        public string FileName
        {
            get
            {
				return m_strFileName;
            }
            set
            {
				m_strFileName = value;
            }
        }
		#endregion

        public MusicLoader(string strFileName,string extensionType ,AudioType audioType)
        {
            FileName = strFileName;
            m_extensionFmt = extensionType;
            m_extensionType = audioType;
        }

        public static bool CheckResNeedUpdate(string strFileName, string extensionType)
        {
            return WWWDownLoaderConfig.CheckResNeedUpdate(strFileName + extensionType);
        }

        /// <summary>
        /// 加载游戏声音
        /// </summary>
        public IEnumerator DownLoadMusicSync(bool threeD)
        {
            // Only makes sure the file is fetched: the downloaded bundle, if any, is unloaded
            // together with its objects, and no clip is kept.
            string strName = FileName + m_extensionFmt;
            if (WWWDownLoaderConfig.CheckResNeedUpdate(strName))
            {
				DownLoadAudioExData daed = new DownLoadAudioExData(threeD, m_extensionType);
				DownLoadPack downloadPack = WWWDownLoader.InsertDownLoad(strName, CommonValue.NetMusicDir + strName, DownLoadAssetType.Audio, null, daed, DownLoadOrderType.AfterRunning);

				if (downloadPack != null)
				{
					while (!downloadPack.AssetReady)
					{
						yield return null;
					}

					AssetBundle gtAssetBundle = downloadPack.Bundle;
					if (gtAssetBundle != null)
					{
						gtAssetBundle.Unload(true);
					}
				}

				WWWDownLoader.RemoveDownLoad(strName);
			}

			Messenger.Broadcast("LOAD_ONEASSET_FINISH", MessengerMode.DONT_REQUIRE_LISTENER);

            yield break;
        }

        /// <summary>
        /// 加载游戏声音
        /// </summary>
        public IEnumerator LoadMusicSync(bool threeD)
		{
			string strName = FileName + m_extensionFmt;
            if (WWWDownLoaderConfig.CheckResNeedUpdate(strName))
            {
				DownLoadAudioExData daed = new DownLoadAudioExData(threeD, m_extensionType);
				DownLoadPack downloadPack = WWWDownLoader.InsertDownLoad(strName, CommonValue.NetMusicDir + strName, DownLoadAssetType.Audio, null, daed, DownLoadOrderType.AfterRunning);

				if (downloadPack != null)
				{
					while (!downloadPack.AssetReady)
					{
						yield return null;
					}

					m_ac = downloadPack.Audio;
					m_IsReady = true;
				}

				WWWDownLoader.RemoveDownLoad(strName);

				// Fix 加载了没使用用就到结束
				if (m_IsReleased)
				{
					Realease();
					m_IsReleased = false;
				}
			}
			else if (mMusicMap.ContainsKey(FileName))
			{
				// Another loader already took the local path for this name, so this one waits
				// until that loader is ready and then shares its clip object. Destroying that clip
				// through either loader therefore affects both.
				MusicLoader ml = mMusicMap[FileName];
				while (!ml.m_IsReady)
					yield return null;

				m_ac = ml.m_ac;
				m_IsReady = ml.m_IsReady;
				m_IsReleased = ml.m_IsReleased;
			}
			else
			{
				// Registers before loading so that later loaders for the same name find this one
				// and wait on it.
				mMusicMap.Add(FileName, this);

				IEnumerator itor = LoadMusic(threeD);
				while (itor.MoveNext())
				{
					yield return null;
				}
			}

			Messenger.Broadcast("LOAD_ONEASSET_FINISH", MessengerMode.DONT_REQUIRE_LISTENER);

            yield break;
        }

        private IEnumerator LoadMusic(bool threeD)
        {
            string strMusicPath;
            string assetPath;
            if (FileName != "" && FileName != null)
            {
                strMusicPath = CommonValue.MusicWWWDir + FileName + m_extensionFmt;
                assetPath = CommonValue.MusicDir + FileName + m_extensionFmt;
                // File.Exists checks the plain path for a stored copy; if none is found, the
                // in-package WWW path is used instead.
                if (!File.Exists(assetPath))
                {
                    strMusicPath = CommonValue.InMusicWWWDir + FileName + m_extensionFmt;
                }
                WWW www = null;
                using (www = new WWW(strMusicPath))
                {
                    while (!www.isDone)
                    {
                        yield return null;
                    }
                    if (String.IsNullOrEmpty(www.error))
                    {
                        // On error the clip stays null, but m_IsReady is still set below so that
                        // waiting loaders resume.
                        m_ac = www.GetAudioClip(threeD, true, m_extensionType);
                    }
                    else
                    {
                        Debug.LogError(" Load Music failed:" + (strMusicPath));
                    }

					// Fix 加载了没使用用就到结束
					if (m_IsReleased)
					{
						Realease();
						m_IsReleased = false;
					}

					m_IsReady = true;
					www.Dispose();
                    www = null;
                }

            }

        }

		public void Realease()
        {
			// Removing the entry makes a later LoadMusicSync for this name load again rather than
			// wait on this released loader.
			if (mMusicMap.ContainsKey(FileName))
			{
				mMusicMap.Remove(FileName);
			}

			if (m_ac != null)
			{
				GameObject.Destroy(m_ac);
				m_ac = null;
			}
	
            WWWDownLoader.RemoveDownLoad(FileName + m_extensionFmt);

			m_IsReleased = true;
        }
    }
}
