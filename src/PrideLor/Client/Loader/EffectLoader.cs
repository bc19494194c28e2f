/*
 * Exposes static calls that load, fetch and release effect prefabs through one lazily created
 * AssetLoader whose files use the ".pre" extension. InitEffectLoader must run before any load so
 * the loader knows its directories. A caller then loads a name either as a coroutine or
 * asynchronously with a callback, reads the GameObject with GetEffectSource, and releases it by
 * name. The default foot effect "foot00" goes through this same path.
 */
using PrideLor.Client.Common;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Loader
{
    public class EffectLoader
    {
        /// <summary>
        /// Created on first access through effectloader; every static call shares this instance and
        /// its single AssetLoader.
        /// </summary>
        static EffectLoader s_EffectLoader = null;
        AssetLoader m_EffectLoader = new AssetLoader();

        static string DefaultFootEffectName
        {
            get
            {
                return "foot00";
            }
        }

        static EffectLoader effectloader
        {
            get
            {
                if (s_EffectLoader == null)
                {
                    s_EffectLoader = new EffectLoader();
                }

                return s_EffectLoader;
            }
        }

        public static void InitEffectLoader(string assetDir, string assetWWWDir, string inAssetDir, string inAssetWWWDir, string netAssetDir)
        {
            // The directory arguments are reordered for InitLoader: each WWW directory comes
            // before its plain counterpart, and the net directory is last before the extension.
            effectloader.m_EffectLoader.InitLoader("EffectLoader", assetWWWDir, assetDir, inAssetWWWDir, inAssetDir, netAssetDir, ".pre");
        }

        public static System.Collections.IEnumerator LoadDefaultEffectAsysnc()
        {
            // Preloads "foot00" through the same coroutine path used for any other effect.
            System.Collections.IEnumerator itor = EffectLoader.LoadEffectSync(DefaultFootEffectName);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public static void LoadEffectAsync(string strEffectName, Common.Callback<string> callBack)
        {
            effectloader.LoadEffectResAsync(strEffectName, callBack);
        }

        public static System.Collections.IEnumerator LoadEffectSync(string strEffectName)
        {
            System.Collections.IEnumerator itor = effectloader.LoadEffectResSync(strEffectName);
            // Each MoveNext of the inner enumerator becomes one yield null, so values the inner
            // coroutine yields are discarded and the load advances one step per frame.
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public static GameObject DefaultFootEffect
        {
            get
            {
                return EffectLoader.GetEffectSource(DefaultFootEffectName);
            }
        }

        public static void ReleaseEffect(string strEffectName, Common.Callback<string> callBack = null)
        {
            effectloader.ReleaseEffectAsset(strEffectName, callBack);
        }

        public static GameObject GetEffectSource(string effectName)
        {
            return effectloader.GetEffectAsset(effectName);
        }

        #region 获取资源，加载资源
        private void LoadEffectResAsync(string strEffectName, Common.Callback<string> callBack)
        {
            // 资源加载，检查本地资源，如果没有该资源，需要判断是拉取资源还是提示网络不通
            m_EffectLoader.LoadAssetAsync(strEffectName, false, 
                                                        callBack, false, DownLoadOrderType.AfterRunning, true);
        }

        private System.Collections.IEnumerator LoadEffectResSync(string strEffectName)
        {
            // 资源加载，检查本地资源，如果没有该资源，需要判断是拉取资源还是提示网络不通
            System.Collections.IEnumerator itor = m_EffectLoader.LoadAssetSync(strEffectName, false, false, DownLoadOrderType.AfterRunning, true);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        private void ReleaseEffectAsset(string strEffectName, Common.Callback<string> callBack)
        {
            m_EffectLoader.ReleaseAsset(strEffectName, callBack, true);
        }

        private GameObject GetEffectAsset(string effectName)
        {
            GameObject effect = (GameObject)m_EffectLoader.GetMainAsset(effectName);
            // On iOS the bundle for this name is unloaded right after its main asset is taken. The
            // hard cast throws InvalidCastException if the main asset is not a GameObject.
            if (CommonValue.PhoneOS == Phone_OS.Ios)
            {
                m_EffectLoader.UnloadAssetBundle(effectName);
            }
            return effect;
        }
        #endregion
    }
}
