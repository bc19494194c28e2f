/*
 * A static facade over one PrefabLoader, created on first access, that wraps an AssetLoader set up
 * with a "PrefabLoader_" prefix and a ".pre" extension. Loading pumps the AssetLoader's load
 * iterator frame by frame, getting a prefab returns the main asset, and on iOS it also unloads
 * that bundle right away. Release is deferred by a frame through MainCoroutine.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Loader
{
	public class PrefabLoader
	{
		AssetLoader mAssetLoader = new AssetLoader();

        private static PrefabLoader s_prefabLoader = null;
        static PrefabLoader prefabLoader
        {
            get
            {
                if (s_prefabLoader == null)
                    s_prefabLoader = new PrefabLoader();
                return s_prefabLoader;
            }
        }

        public static void InitPrefabLoader(string assetDir, string assetWWWDir, string inAssetDir, string inAssetWWWDir, string netAssetDir)
		{
			// ".pre" is already lowercase, so ToLower leaves it as it is.
			prefabLoader.mAssetLoader.InitLoader("PrefabLoader_", assetWWWDir, assetDir, inAssetWWWDir, inAssetDir, netAssetDir, ".pre".ToLower() );
		}

		public static IEnumerator LoadPrefabSync(string prefabName, bool isResident)
		{
			// The iterator is pumped by hand, so the caller waits one frame for each step of the
			// load.
			IEnumerator itor = prefabLoader.LoadWndAsset(prefabName, isResident);
			while (itor.MoveNext())
			{
				yield return null;
			}
		}

		public static UnityEngine.Object GetPrefab(string prefabName)
		{
			return prefabLoader.GetPrefabAsset(prefabName);
		}

		public static void ReleasePrefab(string prefabName)
		{
			MainCoroutine.mainCoroutine.StartCoroutine( prefabLoader.ReleaseWndAsset(prefabName) );
		}

		IEnumerator LoadWndAsset(string wndName, bool bResident)
        {
            IEnumerator itor = null;

			itor = mAssetLoader.LoadAssetSync(wndName, bResident, false, DownLoadOrderType.AfterRunning, true);

            while (itor.MoveNext())
                yield return null;
        }

		UnityEngine.Object GetPrefabAsset(string prefabName)
		{
			UnityEngine.Object theObj = mAssetLoader.GetMainAsset(prefabName);
			// The bundle for this name is unloaded right after its main asset is read, before the
			// object is returned.
			if(CommonValue.PhoneOS == Phone_OS.Ios) mAssetLoader.UnloadAssetBundle(prefabName);
			return theObj;
		}

		IEnumerator ReleaseWndAsset(string wndName)
        {
			// The single yield pushes the release to a later frame than the one ReleasePrefab was
			// called in.
			yield return 0;

			mAssetLoader.ReleaseAsset(wndName, null, true);
        }
	}
}
