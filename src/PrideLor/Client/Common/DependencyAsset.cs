/*
 * Describes one node of an asset dependency graph: depth, name, path, suffix, a type that starts
 * as AssetBundleType.Max, and a duplicate-free set of parent names.
 */
using System.Collections.Generic;
using UnityEngine;
using LD = PrideLor.Client.Logic;

namespace PrideLor.Client.Common
{
    public class DependencyAsset
    {
        public int Depth;
        public string AssetName = string.Empty;
        public string AssetPath = string.Empty;
        public string AssetSuffix = string.Empty;
        public AssetBundleType AssetType = AssetBundleType.Max;
        public HashSet<string> ParentNodeSet = new HashSet<string>();
        public bool IsLeaf = false;
    }
}
