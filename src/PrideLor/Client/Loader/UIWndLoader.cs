/*
 * Keeps two caches filled through Resources. Window prefabs are never counted or removed; textures
 * are counted per name. GetWnd loads a window on a miss, so no prior load is needed, while
 * GetTexture only reads what LoadTexture has put in the cache.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// Loads the window prefabs ("UI/&lt;flag&gt;") and the large window textures ("UI/Texture/&lt;name&gt;")
    /// through the engine's Resources. Textures are counted: each LoadTexture needs a ReleaseTexture,
    /// and the last release drops the texture.
    /// </summary>
    public static class UIWndLoader
    {
        private const string WND_DIR = "UI/";
        private const string TEXTURE_DIR = "UI/Texture/";

        /// <summary>
        /// Window prefabs stay cached for the whole run, since nothing here removes them.
        /// </summary>
        private static Dictionary<string, GameObject> s_Wnds = new Dictionary<string, GameObject>();
        private static Dictionary<string, Texture> s_Textures = new Dictionary<string, Texture>();
        private static Dictionary<string, int> s_TextureRefs = new Dictionary<string, int>();

        public static IEnumerator LoadWndAsync(string wndName)
        {
            // A failed load is cached as null, so LoadWndAsync will not try that name again;
            // GetWnd will.
            if (!s_Wnds.ContainsKey(wndName))
            {
                s_Wnds[wndName] = Resources.Load<GameObject>(WND_DIR + wndName);
            }
            yield return null;
        }

        public static GameObject GetWnd(string wndName)
        {
            GameObject prefab;
            // A missing or null cached entry triggers a fresh load that is stored back, so a
            // window that failed to load is retried on every GetWnd call.
            if (!s_Wnds.TryGetValue(wndName, out prefab) || prefab == null)
            {
                prefab = Resources.Load<GameObject>(WND_DIR + wndName);
                s_Wnds[wndName] = prefab;
            }
            return prefab;
        }

        public static IEnumerator LoadTexture(string textureName)
        {
            if (!string.IsNullOrEmpty(textureName))
            {
                int refs;
                s_TextureRefs.TryGetValue(textureName, out refs);
                // The count grows even when the texture is already cached. A name with no count
                // reads as 0, so the first load sets it to 1.
                s_TextureRefs[textureName] = refs + 1;
                if (!s_Textures.ContainsKey(textureName))
                {
                    // A missing texture is cached as null and stays null until its last release.
                    s_Textures[textureName] = Resources.Load<Texture>(TEXTURE_DIR + textureName);
                }
            }
            yield return null;
        }

        /// <summary>
        /// Null until LoadTexture of the name has run.
        /// </summary>
        public static Texture GetTexture(string textureName)
        {
            Texture tex = null;
            if (!string.IsNullOrEmpty(textureName))
            {
                s_Textures.TryGetValue(textureName, out tex);
            }
            return tex;
        }

        public static void ReleaseTexture(string textureName)
        {
            int refs;
            if (!string.IsNullOrEmpty(textureName) && s_TextureRefs.TryGetValue(textureName, out refs))
            {
                // After two loads, the first release leaves a count of 1 and the second removes
                // the texture. Releasing a name that was never loaded does nothing.
                if (refs > 1)
                {
                    s_TextureRefs[textureName] = refs - 1;
                }
                else
                {
                    s_TextureRefs.Remove(textureName);
                    s_Textures.Remove(textureName);
                }
            }
        }
    }
}
