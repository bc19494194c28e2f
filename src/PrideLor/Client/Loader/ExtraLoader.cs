/*
 * Routes every extra-texture call to the single AssetLoader held by a lazily created instance,
 * named "ExtraLoader" and reading files with the ".texture" extension. Each LoadExtraTexture call
 * adds one counted reference and each ReleaseExtraTexture call removes one. On iOS, reading a
 * texture also unloads its bundle right away, so only the texture is kept.
 */
using PrideLor.Client.Common;
using System.Collections;
using UnityEngine;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// Static facade over one lazily created AssetLoader for the large extra textures (posters,
    /// backgrounds, activity pictures). Init must run before any load or get.
    /// </summary>
    public class ExtraLoader
    {
        static ExtraLoader s_ExtraLoader = null;
        AssetLoader m_ExtraLoader = new AssetLoader();

        /// <summary>
        /// Creates the instance on first access. Nothing here locks, so the first access is
        /// expected to come from one thread.
        /// </summary>
        static ExtraLoader extraLoader
        {
            get
            {
                if (s_ExtraLoader == null)
                {
                    s_ExtraLoader = new ExtraLoader();
                }
                return s_ExtraLoader;
            }
        }

        public static void InitExtraLoader(string assetDir, string assetWWWDir, string inAssetDir, string inAssetWWWDir, string assetNetDir)
        {
            // InitExtraLoader takes its directories in a different order from InitLoader, so they
            // are passed on by position. The enum name lowered gives ".texture", which makes
            // AssetLoader load each main asset as a Texture.
            extraLoader.m_ExtraLoader.InitLoader("ExtraLoader", assetWWWDir, assetDir, inAssetWWWDir, inAssetDir, assetNetDir, "." + AssetBundleType.Texture.ToString().ToLower());
        }

        public static Texture GetExtraTexture(string textureName)
        {
            Texture tempTexture = extraLoader.m_ExtraLoader.GetMainAsset(textureName) as Texture;
            // On iOS the bundle is freed after the texture is read; the texture stays valid until
            // the last release removes the entry.
            if (CommonValue.PhoneOS == Phone_OS.Ios)
            {
                extraLoader.m_ExtraLoader.UnloadAssetBundle(textureName);
            }
            return tempTexture;
        }

        public static void LoadExtraTextureAsync(string textureName, Callback<string> callBack)
        {
            // Loads are never resident and always counted, so every load must be matched by
            // ReleaseExtraTexture.
            extraLoader.m_ExtraLoader.LoadAssetAsync(textureName, false, callBack, false, DownLoadOrderType.AfterRunning, true);
        }

        public static IEnumerator LoadExtraTextureSync(string textureName)
        {
            IEnumerator itor = extraLoader.m_ExtraLoader.LoadAssetSync(textureName, false, false, DownLoadOrderType.AfterRunning, true);
            // Drives the inner enumerator to its end, yielding one frame for each step it takes.
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public static void ReleaseExtraTexture(string textureName, Callback<string> callBack = null)
        {
            extraLoader.m_ExtraLoader.ReleaseAsset(textureName, callBack, true);
        }
    }
}
