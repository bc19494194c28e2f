/*
 * Keeps one shader per name with a reference count beside it. LoadShader adds a reference and
 * looks the shader up only the first time; UnLoad removes a reference and forgets both entries
 * when the last one goes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// Shaders that enchant bundles depend on, counted by name: each LoadShader needs an UnLoad.
    /// </summary>
    public static class ShaderExtendLoader
    {
        private static Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
        private static Dictionary<string, int> s_Refs = new Dictionary<string, int>();

        public static IEnumerator LoadShader(string shaderName)
        {
            int refs;
            // A name with no count reads as 0, so the first load sets the count to 1.
            s_Refs.TryGetValue(shaderName, out refs);
            s_Refs[shaderName] = refs + 1;
            if (!s_Shaders.ContainsKey(shaderName))
            {
                // The result of Shader.Find is cached even when it is null, and is not looked up
                // again until the name is fully unloaded.
                s_Shaders[shaderName] = Shader.Find(shaderName);
            }
            yield return null;
        }

        public static void UnLoad(string shaderName)
        {
            int refs;
            // An UnLoad for a name that was never loaded does nothing. After two loads, the first
            // UnLoad leaves a count of 1 and the second removes the name.
            if (s_Refs.TryGetValue(shaderName, out refs))
            {
                if (refs > 1)
                {
                    s_Refs[shaderName] = refs - 1;
                }
                else
                {
                    s_Refs.Remove(shaderName);
                    s_Shaders.Remove(shaderName);
                }
            }
        }
    }
}
