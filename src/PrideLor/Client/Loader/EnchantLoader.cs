/*
 * Loads an enchant asset together with the dependency bundles listed in its config, and releases
 * them again. InitEnchantLoader runs once to store the directory roots and build one shared
 * AssetLoader per bundle type. Each enchant then uses its own instance from GetEnchantLoader, in
 * this order: InitLoader reads the config, Load loads the dependencies and then the main asset,
 * GetMainGameObject returns it, and Release frees it. Instances keep their own config and asset
 * name but share the singleton's loaders.
 */
using PrideLor.Client.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Loader
{
    public class EnchantLoader
    {
        /// <summary>
        /// Directory roots stored by InitEnchantLoader. InitConfigLoader and Load combine them with
        /// the child directory and the asset name to build per-asset paths.
        /// </summary>
        private static string mAssetWWWDir = string.Empty;
        private static string mAssetDir = string.Empty;
        private static string mInAssetWWWDir = string.Empty;
        private static string mInAssetDir = string.Empty;
        private static string mNetAssetDir = string.Empty;
        private static string mAssetChildDir = string.Empty;

        /// <summary>
        /// Shared holder of the per-type loader map and the effect loader. Instances returned by
        /// GetEnchantLoader reach these through enchantLoader.
        /// </summary>
        static private EnchantLoader s_EnchantLoader;

        private static EnchantLoader enchantLoader
        {
            get
            {
                if (s_EnchantLoader == null)
                {
                    s_EnchantLoader = new EnchantLoader();
                }

                return s_EnchantLoader;
            }
        }

        public static void InitEnchantLoader(string assetDir, string assetWWWDir, string inAssetDir, string inAssetWWWDir, string netAssetDir, string childDir)
        {
            mAssetDir = assetDir;
            mAssetWWWDir = assetWWWDir;
            mInAssetDir = inAssetDir;
            mInAssetWWWDir = inAssetWWWDir;
            mNetAssetDir = netAssetDir;
            mAssetChildDir = childDir;

            // Creates one loader for each AssetBundleType value from Texture up to, but not
            // including, the byte value 11. For example, with assetDir "root/" and childDir
            // "ench/", the Texture loader reads from "root/ench/Texture/" with the extension
            // ".texture". A second call throws ArgumentException, because Dictionary.Add rejects a
            // key already in the map.
            for(AssetBundleType type = AssetBundleType.Texture; (byte)type < 11; ++type)
            {
                AssetLoader assetLoader = new AssetLoader();
                assetLoader.InitLoader("EnchantLoader_" + type.ToString(), assetWWWDir + childDir + type.ToString() + "/",
                                       assetDir + childDir + type.ToString() + "/",
                                       inAssetWWWDir + childDir + type.ToString() + "/",
                                       inAssetDir + childDir + type.ToString() + "/",
                                       netAssetDir + childDir + type.ToString() + "/",
                                       "." + type.ToString().ToLower());
                
                enchantLoader.m_AssetLoaderMap.Add(type, assetLoader);

            }
        }

        /// <summary>
        /// Used only through the singleton. Load re-points it at the current asset's own folder
        /// before loading the main asset.
        /// </summary>
        private AssetLoader m_EffectLoader = new AssetLoader();
        /// <summary>
        /// Holds the dependency table read by InitConfigLoader, which replaces it with a new
        /// instance on each call.
        /// </summary>
        private AssetBundleConfig m_ABConfig = new AssetBundleConfig();
        private string m_AssetName = string.Empty;
        private Dictionary<AssetBundleType, AssetLoader> m_AssetLoaderMap = new Dictionary<AssetBundleType, AssetLoader>();

        /// <summary>
        /// Returns a fresh instance on every call, so each enchant keeps its own config and asset
        /// name while sharing the static loaders.
        /// </summary>
        public static EnchantLoader GetEnchantLoader()
        {
            EnchantLoader temp = new EnchantLoader();
            return temp;
        }

        #region 层外接口
        public IEnumerator InitLoader(string assetName)
        {
            IEnumerator itor = InitConfigLoader(assetName);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public void Release()
        {
            SortedDictionary<int, List<DependencyAsset>> map = GetDependencyAsset();
            // Releases the dependencies listed in the config, then the main asset. Types that have
            // no loader in the map are skipped.
            foreach (var kvp in map)
            {
                foreach (var dasset in kvp.Value)
                {
                    if (dasset.AssetType == AssetBundleType.Shd)
                    {
                        // 由于shader这个比较特殊，所以特殊处理一下shader的释放
                        ShaderExtendLoader.UnLoad(dasset.AssetName);
                        continue;
                    }

                    if (enchantLoader.m_AssetLoaderMap.ContainsKey(dasset.AssetType))
                    {
                        enchantLoader.m_AssetLoaderMap[dasset.AssetType].ReleaseAsset(dasset.AssetName, null, true);
                    }
                }
            }

            enchantLoader.m_EffectLoader.ReleaseAsset(m_AssetName, null, true);
        }

        public GameObject	GetMainGameObject()
		{
			if(enchantLoader.m_EffectLoader != null)
			{
				// Uses `as`, so a main asset that is not a GameObject gives null rather than an
				// exception.
				GameObject asset = enchantLoader.m_EffectLoader.GetMainAsset(m_AssetName) as GameObject;
                //==============IOS加载相同的AB资源会报错============================
                if (CommonValue.PhoneOS == Phone_OS.Ios)
                {
                    enchantLoader.m_EffectLoader.UnloadAssetBundle(m_AssetName);
                }
				return asset;
			}
	
			return null;
		}

        public IEnumerator Load()
        {
            IEnumerator itor = null;

            SortedDictionary<int, List<DependencyAsset>> map = GetDependencyAsset();
            // SortedDictionary enumerates its keys in ascending order, so each dependency group
            // with a smaller key finishes loading before the next group starts.
            foreach (var kvp in map)
            {
                foreach (var dasset in kvp.Value)
                {
                    if (enchantLoader.m_AssetLoaderMap.ContainsKey(dasset.AssetType))
                    {
                        AssetLoader assetLoader = enchantLoader.m_AssetLoaderMap[dasset.AssetType];
                        // Shaders are loaded through ShaderExtendLoader rather than the per-type
                        // loader. They only reach this point when the Shd type has a loader in the
                        // map.
                        if (dasset.AssetType == AssetBundleType.Shd)
                        {
                            itor = ShaderExtendLoader.LoadShader(dasset.AssetName);
                            while (itor.MoveNext())
                            {
                                yield return null;
                            }
                            continue;
                        }

                        itor = assetLoader.LoadAssetSync(dasset.AssetName, false, false, DownLoadOrderType.AfterRunning, true);
                        while (itor.MoveNext())
                        {
                            yield return null;
                        }

                        
                    }

                }
            }

            // Points the shared effect loader at this asset's folder and uses the ".enceff"
            // extension. For example, "root/ench/" plus the asset name "fx01" gives
            // "root/ench/fx01/". The roots must already have been stored by InitEnchantLoader.
            enchantLoader.m_EffectLoader.InitLoader("EnchantLoader_Eff", mAssetWWWDir + mAssetChildDir + m_AssetName + "/",
                                                   mAssetDir + mAssetChildDir + m_AssetName + "/",
                                                   mInAssetWWWDir + mAssetChildDir + m_AssetName + "/",
                                                   mInAssetDir + mAssetChildDir + m_AssetName + "/",
                                                   mNetAssetDir + mAssetChildDir + m_AssetName + "/",
                                                   ".enceff");
            itor = enchantLoader.m_EffectLoader.LoadAssetSync(m_AssetName ,false, false, DownLoadOrderType.AfterRunning, true);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }
        #endregion

        #region 层内部接口
        internal IEnumerator InitConfigLoader(string assetName)
        {
            m_AssetName = assetName;
            // Only the plain, in-package and net paths are built here; the config loader is given
            // no WWW variants.
            string outFile = mAssetDir + mAssetChildDir + assetName+"/";
            string inFile = mInAssetDir + mAssetChildDir + assetName + "/";
            string netFile = mNetAssetDir + mAssetChildDir + assetName + "/";

            m_ABConfig = new AssetBundleConfig();
            IEnumerator itor = m_ABConfig.LoadConfigSync(outFile,inFile , netFile, assetName);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        internal SortedDictionary<int, List<DependencyAsset>> GetDependencyAsset()
        {
            if (m_ABConfig != null)
            {
                return m_ABConfig.GetConfig(m_AssetName);
            }
            return null;
        }
        #endregion
    }
}
