/*
 * Caches one UIAtlas per name with a reference count. LoadUIAtlasAsync adds a reference and loads
 * the prefab only on first use; GetUIAtlas only reads the cache; ReleaseUIAtlas removes a
 * reference and forgets the atlas at the last one. All three ignore null or empty names.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// Loads the icon atlases ("UI/Atlas/&lt;name&gt;", a prefab holding a UIAtlas) through the engine's
    /// Resources, counted like UIWndLoader's textures.
    /// </summary>
    public static class UIAtlasLoader
    {
        private const string ATLAS_DIR = "UI/Atlas/";

        private static Dictionary<string, UIAtlas> s_Atlases = new Dictionary<string, UIAtlas>();
        private static Dictionary<string, int> s_AtlasRefs = new Dictionary<string, int>();

        public static IEnumerator LoadUIAtlasAsync(string atlasName)
        {
            if (!string.IsNullOrEmpty(atlasName))
            {
                int refs;
                // A name with no count reads as 0, so the first load sets the count to 1.
                s_AtlasRefs.TryGetValue(atlasName, out refs);
                s_AtlasRefs[atlasName] = refs + 1;
                if (!s_Atlases.ContainsKey(atlasName))
                {
                    GameObject go = Resources.Load<GameObject>(ATLAS_DIR + atlasName);
                    // A missing prefab, or one without a UIAtlas, is cached as null, and later
                    // loads do not retry it until every reference is released.
                    s_Atlases[atlasName] = go != null ? go.GetComponent<UIAtlas>() : null;
                }
            }
            yield return null;
        }

        /// <summary>
        /// Null until LoadUIAtlasAsync of the name has run.
        /// </summary>
        public static UIAtlas GetUIAtlas(string atlasName)
        {
            UIAtlas atlas = null;
            if (!string.IsNullOrEmpty(atlasName))
            {
                // TryGetValue leaves atlas null when the name is absent.
                s_Atlases.TryGetValue(atlasName, out atlas);
            }
            return atlas;
        }

        public static void ReleaseUIAtlas(string atlasName)
        {
            int refs;
            if (!string.IsNullOrEmpty(atlasName) && s_AtlasRefs.TryGetValue(atlasName, out refs))
            {
                // Above one the count just drops by one, for example 3 to 2; at one, both entries
                // go.
                if (refs > 1)
                {
                    s_AtlasRefs[atlasName] = refs - 1;
                }
                else
                {
                    s_AtlasRefs.Remove(atlasName);
                    s_Atlases.Remove(atlasName);
                }
            }
        }
    }
}
