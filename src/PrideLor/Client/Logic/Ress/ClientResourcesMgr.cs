/*
 * Loads static tables from .bytes files in two coroutine passes: LoadRequiredResource for the
 * tables needed before login, and LoadClientResource for the rest once a role exists. Each pass
 * walks a name-to-loader map, wraps each manager's Load method in a StaticDataLoader, and yields
 * between tables so each step reads one file. Each pass runs at most once per process, guarded by
 * a static flag. LoadTable is the shared step that checks that the file exists and reports the
 * loader's Succeeded result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Network.Music;
using UnityEngine;

namespace PrideLor.Client.Logic.Ress
{
    /// <summary>
    /// Loads the static tables shipped with the client
    /// (CommonValue.InStaDataDir = StreamingAssets/StaticData/&lt;table&gt;.bytes).
    /// The tables the login and create-role screens need load before login; the rest, and the share
    /// texts (StreamingAssets/Data/share.txt), load once the role is in. A table whose file is missing stays empty.
    /// </summary>
    public class ClientResourcesMgr
    {
        /// <summary>
        /// Set as soon as a pass starts, not when it ends, so a second call during or after a pass
        /// does nothing, even if some tables failed.
        /// </summary>
        private static bool s_bRequiredLoaded = false;
        private static bool s_bClientLoaded = false;

        public static string DataDir
        {
            get { return CommonValue.InStaDataDir; }
        }

        /// <summary>
        /// Builds a fresh map on each call; the key is the file name without its extension, and the
        /// value is the manager method that parses it.
        /// </summary>
        private static Dictionary<string, Func<XQFileStream, bool>> RequiredTables()
        {
            Dictionary<string, Func<XQFileStream, bool>> tables = new Dictionary<string, Func<XQFileStream, bool>>();
            tables.Add("item", StaticData.ItemDataMgr.Load);
            tables.Add("music", CMusicInfoManager.MusicDataMgr.Load);
            tables.Add("scene", StaticData.SceneDataMgr.Load);
            tables.Add("model", StaticData.ModelDataMgr.Load);
            tables.Add("rolename", StaticData.RoleNameMgr.Load);
            return tables;
        }

        private static Dictionary<string, Func<XQFileStream, bool>> ClientTables()
        {
            Dictionary<string, Func<XQFileStream, bool>> tables = new Dictionary<string, Func<XQFileStream, bool>>();
            tables.Add("achieve", StaticData.AchieveInfoMgr.Load);
            tables.Add("levelunlock", StaticData.ExpDataMgr.Load);
            tables.Add("coupleintimacy", StaticData.CoupleIntiMgr.Load);
            tables.Add("weddingroom", StaticData.WeddingRoomMgr.Load);
            tables.Add("weddingring", StaticData.WeddingRingMgr.Load);
            tables.Add("coupleanimation", StaticData.CoupleAnimationMgr.Load);
            tables.Add("amusement", StaticData.AmusementMgr.Load);
            tables.Add("dancegroup", StaticData.DanceGroupMgr.Load);
            tables.Add("title", StaticData.TitleDataMgr.Load);
            tables.Add("vehicle", StaticData.VehicleMgr.LoadVehicleDataInfo);
            tables.Add("pose", StaticData.PoseMgr.Load);
            tables.Add("studio", StaticData.StudioInfoMgr.LoadStudioInfo);
            tables.Add("handbook", StaticData.HandbookInfoMgr.Load);
            tables.Add("effect", StaticData.EffectInfoMgr.Load);
            tables.Add("clotheffecttransform", StaticData.TransfomrInfoMgr.LoadEffectTransfrom);
            return tables;
        }

        /// <summary>
        /// There is no remote version list: the local files are current, so the version config is
        /// ready at once.
        /// </summary>
        public static IEnumerator LoadVersionTip()
        {
            WWWDownLoaderConfig.IsVersionConfigInfoReady = true;
            yield return null;
        }

        public static IEnumerator LoadRequiredResource()
        {
            if (!s_bRequiredLoaded)
            {
                s_bRequiredLoaded = true;
                Directory.CreateDirectory(CommonValue.ConfDir);
                foreach (KeyValuePair<string, Func<XQFileStream, bool>> table in RequiredTables())
                {
                    // The LoadTable result is not checked, so a failed table does not stop the
                    // pass.
                    LoadTable(table.Key, table.Value);
                    // Yielding null after each table lets a Unity coroutine resume on a later
                    // frame, spreading the file reads over frames.
                    yield return null;
                }
            }
        }

        public static IEnumerator LoadClientResource()
        {
            if (!s_bClientLoaded)
            {
                s_bClientLoaded = true;
                foreach (KeyValuePair<string, Func<XQFileStream, bool>> table in ClientTables())
                {
                    LoadTable(table.Key, table.Value);
                    yield return null;
                }
                // Chat motions come with their own loader object rather than a manager method, so
                // they load here after the map, with no yield.
                LoadTable("chatmotion", new ChatMotionLoader());
                // The share texts sit under InDataDir, not the StaticData folder, and a missing
                // file is skipped without a warning.
                string share = CommonValue.InDataDir + "Data/share.txt";
                if (File.Exists(share))
                {
                    ShareContentMgr.ParseShareConfig(File.OpenRead(share));
                }
            }
        }

        /// <summary>
        /// False when the file is missing or its data is short.
        /// </summary>
        public static bool LoadTable(string name, Func<XQFileStream, bool> load)
        {
            return LoadTable(name, new StaticDataLoader(load));
        }

        /// <summary>
        /// Hands the file to a table's own loader.
        /// </summary>
        public static bool LoadTable(string name, StaticDataLoader loader)
        {
            // For the name "item" this is item.bytes inside DataDir; a missing file logs a warning
            // and returns false without touching the table.
            string path = Path.Combine(DataDir, name + ".bytes");
            if (!File.Exists(path))
            {
                Debug.LogWarning("Static data file not found: " + path);
                return false;
            }
            // The whole file is read into memory and parsed from the buffer. Succeeded is false if
            // the manager returned false or the stream reported a failure.
            loader.LoadDataFromBuffer(File.ReadAllBytes(path));
            return loader.Succeeded;
        }
    }
}
