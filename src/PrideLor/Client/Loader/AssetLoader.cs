/*
 * Keeps one LoadedAsset per name in m_Assets. Load creates the entry on the first request and adds
 * one reference per counted request; ReleaseAsset takes references away and drops the entry once
 * none remain. LoadAssetAsync defers the load by one frame on the main coroutine runner, or loads
 * at once when there is no runner; LoadAssetSync loads at once and then yields once. The main
 * asset is read when the bundle is opened, so it stays reachable through GetMainAsset after
 * UnloadAssetBundle.
 */
using PrideLor.Client.Common;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// Loads named asset bundles (&lt;dir&gt;&lt;name&gt;&lt;extension&gt;) from the local, then the packaged
    /// folder, counting loads: each load needs a release, and the last release (unless resident)
    /// drops the bundle. A bundle that no folder holds loads as a blank bundle (missing art is a
    /// blank placeholder). A loader that was never initialised has no folders and loads nothing.
    /// </summary>
    public class AssetLoader
    {
        /// <summary>
        /// Refs counts only the loads made with bCount set. Resident, once set, stays set for as
        /// long as the entry lives.
        /// </summary>
        private class LoadedAsset
        {
            public AssetBundle Bundle;
            public Object MainAsset;
            public int Refs;
            public bool Resident;
        }

        /// <summary>
        /// All four strings start empty and InitLoader replaces null with empty, so the path
        /// concatenation in Load never meets null.
        /// </summary>
        private string m_LoaderName = string.Empty;
        private string m_AssetDir = string.Empty;
        private string m_InAssetDir = string.Empty;
        private string m_Extension = string.Empty;
        private bool m_Inited = false;
        private Dictionary<string, LoadedAsset> m_Assets = new Dictionary<string, LoadedAsset>();

        public string LoaderName
        {
            get { return m_LoaderName; }
        }

        /// <summary>
        /// Only the local and packaged directories and the extension are kept; the other directory
        /// arguments are not stored. Calling this again switches directories but keeps the entries
        /// already loaded.
        /// </summary>
        public void InitLoader(string loaderName, string assetWWWDir, string assetDir, string inAssetWWWDir, string inAssetDir, string netAssetDir, string extension)
        {
            m_LoaderName = loaderName;
            m_AssetDir = assetDir ?? string.Empty;
            m_InAssetDir = inAssetDir ?? string.Empty;
            m_Extension = extension ?? string.Empty;
            m_Inited = true;
        }

        public void LoadAssetAsync(string assetName, bool bResident, Callback<string> callBack, bool bUnused, DownLoadOrderType order, bool bCount)
        {
            if (MainCoroutine.mainCoroutine != null)
            {
                // The callback runs on a later frame, after Load has finished, inside
                // LoadThenCall.
                MainCoroutine.mainCoroutine.StartCoroutine(LoadThenCall(assetName, bResident, callBack, bCount));
            }
            else
            {
                // Without a runner the load is synchronous, and the callback fires before this
                // method returns.
                Load(assetName, bResident, bCount);
                if (callBack != null)
                {
                    callBack(assetName);
                }
            }
        }

        public IEnumerator LoadAssetSync(string assetName, bool bResident, bool bUnused, DownLoadOrderType order, bool bCount)
        {
            Load(assetName, bResident, bCount);
            yield return null;
        }

        /// <summary>
        /// Null while the asset is not loaded.
        /// </summary>
        public Object GetMainAsset(string assetName)
        {
            LoadedAsset asset;
            if (assetName != null && m_Assets.TryGetValue(assetName, out asset))
            {
                return asset.MainAsset;
            }
            return null;
        }

        /// <summary>
        /// Drops the bundle but keeps the main asset taken from it.
        /// </summary>
        public void UnloadAssetBundle(string assetName)
        {
            LoadedAsset asset;
            if (assetName != null && m_Assets.TryGetValue(assetName, out asset) && asset.Bundle != null)
            {
                // Unload(false) frees the bundle's own data but keeps the objects already loaded
                // from it, so MainAsset stays usable. The entry itself stays, and a later release
                // finds no bundle to unload.
                asset.Bundle.Unload(false);
                asset.Bundle = null;
            }
        }

        public void ReleaseAsset(string assetName, Callback<string> callBack, bool bCount)
        {
            LoadedAsset asset;
            if (assetName != null && m_Assets.TryGetValue(assetName, out asset))
            {
                // With bCount false the count is left alone, but an entry already at zero or below
                // is still removed.
                if (bCount)
                {
                    asset.Refs--;
                }
                // Resident entries stay even at zero. For example, two counted loads followed by
                // two counted releases take Refs 1, 2, 1, 0, and at 0 the entry is removed.
                if (asset.Refs <= 0 && !asset.Resident)
                {
                    if (asset.Bundle != null)
                    {
                        // Unload(true) also destroys the objects loaded from the bundle, so a
                        // MainAsset that callers still hold becomes a destroyed object.
                        asset.Bundle.Unload(true);
                    }
                    m_Assets.Remove(assetName);
                }
            }
            // The callback runs whether or not anything was loaded under the name.
            if (callBack != null)
            {
                callBack(assetName);
            }
        }

        private IEnumerator LoadThenCall(string assetName, bool bResident, Callback<string> callBack, bool bCount)
        {
            // Yielding before the load is what delays it by one frame.
            yield return null;
            Load(assetName, bResident, bCount);
            if (callBack != null)
            {
                callBack(assetName);
            }
        }

        private void Load(string assetName, bool bResident, bool bCount)
        {
            // A loader that was never initialised, or an empty name, creates no entry. The
            // caller's callback still runs, and GetMainAsset then returns null.
            if (!m_Inited || string.IsNullOrEmpty(assetName))
            {
                return;
            }
            LoadedAsset asset;
            if (!m_Assets.TryGetValue(assetName, out asset))
            {
                asset = new LoadedAsset();
                string file = m_AssetDir + assetName + m_Extension;
                // The local folder wins over the packaged folder when both hold the file.
                if (!File.Exists(file))
                {
                    file = m_InAssetDir + assetName + m_Extension;
                }
                asset.Bundle = File.Exists(file) ? AssetBundle.LoadFromFile(file) : new AssetBundle();
                // Names take the form "<loader>/<asset>", for example "ExtraLoader/poster01".
                asset.Bundle.name = m_LoaderName + "/" + assetName;
                // Texture bundles hold a texture; every other kind a prefab.
                asset.MainAsset = m_Extension == ".texture" ? asset.Bundle.Load(assetName, typeof(Texture)) : asset.Bundle.mainAsset;
                m_Assets[assetName] = asset;
            }
            // OR-ing means a later non-resident load can never clear residency.
            asset.Resident |= bResident;
            // An uncounted first load leaves the entry at Refs 0, so any release, counted or not,
            // can drop it.
            if (bCount)
            {
                asset.Refs++;
            }
        }
    }
}
