/*
 * Wraps one lazily created AssetLoader for icon textures, whose file extension is the Texture
 * bundle type name in lower case, ".texture". InitIconLoader must set the directories first.
 * Callers then load a texture as a coroutine or asynchronously with a callback, read it with
 * GetTexture, and release it by name.
 */
using PrideLor.Client.Common;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Loader
{
    public class IconLoader
    {
        /// <summary>
        /// Created on first access through iconLoader; all static calls share it.
        /// </summary>
        static IconLoader s_IconLoader = null;
        AssetLoader m_IconLoader = new AssetLoader();

        static IconLoader iconLoader
        {
            get
            {
                if (s_IconLoader == null)
                {
                    s_IconLoader = new IconLoader();
                }

                return s_IconLoader;
            }
        }

        public static void InitIconLoader(string assetDir, string assetWWWDir, string inAssetDir, string inAssetWWWDir, string assetNetDir)
        {
            // The parameter order differs from InitLoader's: each WWW directory is passed before
            // its plain counterpart.
            iconLoader.m_IconLoader.InitLoader("IconLoader", assetWWWDir, assetDir, inAssetWWWDir, inAssetDir, assetNetDir, "." + AssetBundleType.Texture.ToString().ToLower());
        }

        public static Texture GetTexture(string textureName)
        {
            return iconLoader.GetPosterTextureAsset(textureName);
        }

        public static void LoadTextureAsync(string textureName, Common.Callback<string> callBack)
        {
            iconLoader.LoadTextureAssetAsync(textureName, callBack);
        }

        public static System.Collections.IEnumerator LoadTextureSync(string textureName)
        {
            System.Collections.IEnumerator itor = iconLoader.LoadTextureAssetSync(textureName);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public static void ReleaseTexture(string textureName, Common.Callback<string> callBack)
        {
            iconLoader.ReleaseTextureAsset(textureName, callBack);
        }

        #region 获取资源，加载资源
        private Texture GetPosterTextureAsset(string textureName)
        {
            // The hard cast throws if the main asset is not a Texture. On iOS, each GetTexture
            // call ends by unloading the bundle for that name.
            Texture tempTexture = (Texture)m_IconLoader.GetMainAsset(textureName);
            if (CommonValue.PhoneOS == Phone_OS.Ios)
            {
                m_IconLoader.UnloadAssetBundle(textureName);
            }
            return tempTexture;
        }

        private void LoadTextureAssetAsync(string textureName, Common.Callback<string> callBack)
        {
            // 资源加载，检查本地资源，如果没有该资源，需要判断是拉取资源还是提示网络不通
            m_IconLoader.LoadAssetAsync(textureName, false, 
                                                        callBack, false, DownLoadOrderType.AfterRunning, true);
        }

        private System.Collections.IEnumerator LoadTextureAssetSync(string textureName)
        {
            // Forwards through LoadTextureAsset, so two layers of enumerators each turn an inner
            // step into one yield null. Values yielded by AssetLoader are not passed up to Unity.
            System.Collections.IEnumerator itor = LoadTextureAsset(textureName);
            while (itor.MoveNext())
            {
                yield return null;
            }

        }

        private System.Collections.IEnumerator LoadTextureAsset(string textureName)
        {
            // 资源加载，检查本地资源，如果没有该资源，需要判断是拉取资源还是提示网络不通
            System.Collections.IEnumerator itor = m_IconLoader.LoadAssetSync(textureName, false, false, DownLoadOrderType.AfterRunning, true);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        private void ReleaseTextureAsset(string textureName, Common.Callback<string> callBack)
        {
            m_IconLoader.ReleaseAsset(textureName, callBack, true);
        }
        #endregion
    }
}
