/*
 * Keeps one download pack per name and fills it synchronously when it is first queued.
 * InsertDownLoad creates and registers the pack, Fetch reads the local file into it and marks it
 * ready, and the finish callback then runs before InsertDownLoad returns. Packs stay in the shared
 * table until RemoveDownLoad drops them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// The queue of resource downloads. There is no resource server here: a pack is fetched at once
    /// from the url when that is a local file (plain path or file://) and is empty otherwise; its
    /// finish callback then runs with the pack.
    /// </summary>
    public class WWWDownLoader
    {
        public static bool IgnoreDownLoad = false;
        public static bool IsShowTipsBox = false;

        private static Dictionary<string, DownLoadPack> s_Packs = new Dictionary<string, DownLoadPack>();

        public static DownLoadPack InsertDownLoad(string name, string url, DownLoadAssetType type, Callback<object> finish, object exData, DownLoadOrderType order)
        {
            DownLoadPack pack;
            // A name already queued returns its existing pack as it stands, so the url, type and
            // extra data of a later call are not used.
            if (!s_Packs.TryGetValue(name, out pack))
            {
                pack = new DownLoadPack();
                pack.AssetInfo.m_strName = name;
                pack.AssetInfo.m_strFileUrl = url;
                pack.AssetType = type;
                pack.ExData = exData;
                s_Packs.Add(name, pack);
                Fetch(pack);
            }
            // The callback runs on every call, including repeats for a name, and the pack is
            // already ready when it does.
            if (finish != null)
            {
                finish(pack);
            }
            return pack;
        }

        public static DownLoadPack InsertDownLoadImmediate(string name, string url, DownLoadAssetType type, Callback<object> finish, object exData)
        {
            return InsertDownLoad(name, url, type, finish, exData, DownLoadOrderType.Immediate);
        }

        public static void RemoveDownLoad(string name)
        {
            // Once removed, inserting the same name again creates a new pack and reads the file
            // again.
            s_Packs.Remove(name);
        }

        public static void RemoveDownLoad(string name, Callback<object> finish)
        {
            s_Packs.Remove(name);
        }

        public static void StopAll()
        {
        }

        public static void ReStartAll()
        {
        }

        private static void Fetch(DownLoadPack pack)
        {
            string path = pack.AssetInfo.m_strFileUrl ?? string.Empty;
            if (path.StartsWith("file://"))
            {
                path = path.Substring("file://".Length);
            }
            // When downloads are ignored, the url is empty or the file is missing, DataBytes stays
            // null.
            if (!IgnoreDownLoad && path.Length > 0 && File.Exists(path))
            {
                pack.DataBytes = File.ReadAllBytes(path);
            }
            // The pack is marked ready whether or not any bytes were read.
            pack.AssetReady = true;
        }
    }
}
