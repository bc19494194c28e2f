/*
 * Reads a bundle's dependency list once per name and caches it in m_Configs, grouped by depth.
 * GetConfig then hands out that cached map, or an empty one for a name never loaded. Loading the
 * same name again replaces its cached entry.
 */
using PrideLor.Client.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// Dependency list of an enchant bundle, read from "&lt;name&gt;.txt" in its folder (local, then
    /// packaged): one line per dependency, "depth type name" (type as in AssetBundleType), grouped by
    /// depth. No file means no dependencies.
    /// </summary>
    public class AssetBundleConfig
    {
        /// <summary>
        /// Keyed by asset name. The SortedDictionary enumerates depths in ascending order, so
        /// callers walking a map meet depth 0 before depth 1, and so on.
        /// </summary>
        private Dictionary<string, SortedDictionary<int, List<DependencyAsset>>> m_Configs = new Dictionary<string, SortedDictionary<int, List<DependencyAsset>>>();

        public IEnumerator LoadConfigSync(string outDir, string inDir, string netDir, string assetName)
        {
            SortedDictionary<int, List<DependencyAsset>> map = new SortedDictionary<int, List<DependencyAsset>>();
            // The path is plain concatenation, so both directories must end with a separator for
            // the file to be found.
            string file = outDir + assetName + ".txt";
            if (!File.Exists(file))
            {
                file = inDir + assetName + ".txt";
            }
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    // Runs of spaces and tabs count as one separator, so "1   texture  coat"
                    // yields three fields; any fields after the third are ignored.
                    string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    int depth;
                    AssetBundleType type;
                    // The type is parsed case-insensitively, so "1 texture coat" gives depth 1 and
                    // the Texture type. Lines with fewer than three fields, a non-numeric depth or
                    // an unknown type are skipped without notice.
                    if (parts.Length < 3 || !int.TryParse(parts[0], out depth) || !Enum.TryParse(parts[1], true, out type))
                    {
                        continue;
                    }
                    DependencyAsset dasset = new DependencyAsset();
                    dasset.Depth = depth;
                    dasset.AssetType = type;
                    dasset.AssetName = parts[2];
                    if (!map.ContainsKey(depth))
                    {
                        map[depth] = new List<DependencyAsset>();
                    }
                    map[depth].Add(dasset);
                }
            }
            // Stored even when empty, so a bundle without a list file is cached as having no
            // dependencies.
            m_Configs[assetName] = map;
            yield return null;
        }

        public SortedDictionary<int, List<DependencyAsset>> GetConfig(string assetName)
        {
            SortedDictionary<int, List<DependencyAsset>> map;
            if (assetName != null && m_Configs.TryGetValue(assetName, out map))
            {
                return map;
            }
            // A null or unknown name gets a new empty map that is not cached, so filling it
            // changes nothing for later calls.
            return new SortedDictionary<int, List<DependencyAsset>>();
        }
    }
}
