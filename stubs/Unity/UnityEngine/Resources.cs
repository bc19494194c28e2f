// Stand-in for the engine's UnityEngine.Resources, TextAsset and ScriptableObject.
// Resources.Load(path): <cwd>/StreamingAssets/Resources/<path>.txt or .bytes gives a TextAsset; anything else that no
// file provides gives a blank placeholder: a placeholder prefab GameObject (holding what views.txt names for the path,
// see Views), or a blank instance of the asked asset type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public sealed class Resources
    {
        static Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();

        internal static TextAsset LoadText(string path)
        {
            string root = Path.Combine(Application.streamingAssetsPath, "Resources");
            foreach (string ext in new string[] { ".txt", ".bytes", ".xml", ".json", ".csv", "" })
            {
                string file = Path.Combine(root, path + ext);
                if (File.Exists(file))
                {
                    TextAsset t = new TextAsset(File.ReadAllBytes(file));
                    t.name = Path.GetFileNameWithoutExtension(path);
                    return t;
                }
            }
            return null;
        }

        internal static Object Placeholder(string path, Type type)
        {
            if (type == null || type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go;
                if (!s_Prefabs.TryGetValue(path, out go) || go == null)
                {
                    go = EngineLoop.NewPlaceholderAsset(Path.GetFileName(path));
                    s_Prefabs[path] = go;
                    Views.Build(path, go);
                }
                if (type != null && typeof(Component).IsAssignableFrom(type))
                {
                    return go.GetComponent(type);
                }
                return go;
            }
            if (type.IsAbstract || type.IsInterface)
            {
                return null;
            }
            Object o;
            if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                o = new Texture2D(2, 2);
            }
            else if (type == typeof(Material))
            {
                o = new Material((Shader)null);
            }
            else if (type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                o = (Object)Activator.CreateInstance(type, true);
            }
            else
            {
                return null;
            }
            o.name = Path.GetFileName(path);
            return o;
        }

        public static Object Load(string path)
        {
            return Load(path, null);
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == null || systemTypeInstance == typeof(TextAsset) || systemTypeInstance == typeof(Object))
            {
                TextAsset t = LoadText(path);
                if (t != null)
                {
                    return t;
                }
            }
            // A path with no matching file gives a placeholder here (a placeholder GameObject, or
            // a blank instance of the asked type), where Unity returns null for a missing
            // resource.
            return Placeholder(path, systemTypeInstance);
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static ResourceRequest LoadAsync(string path)
        {
            // Loads the asset at once, before the request is returned, where Unity loads in the
            // background.
            return new ResourceRequest(Load(path));
        }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            return new ResourceRequest(Load(path, type));
        }

        public static Object[] LoadAll(string path)
        {
            // Always gives an empty array, where Unity returns every asset found under the path.
            return new Object[0];
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            return (Object[])Array.CreateInstance(systemTypeInstance, 0);
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            return Object.FindObjectsOfType(type);
        }

        /// <summary>
        /// Does nothing, where Unity unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        Object m_Asset;

        internal ResourceRequest(Object asset)
        {
            m_Asset = asset;
        }

        public Object asset { get { return m_Asset; } }
    }

    public class TextAsset : Object
    {
        byte[] m_Bytes;

        public TextAsset()
        {
            m_Bytes = new byte[0];
        }

        public TextAsset(byte[] bytes)
        {
            m_Bytes = bytes ?? new byte[0];
        }

        public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
        public byte[] bytes { get { return m_Bytes; } }

        public override string ToString()
        {
            return text;
        }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(string className)
        {
            Type t = Type.GetType(className);
            return t != null ? CreateInstance(t) : null;
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            return (ScriptableObject)Activator.CreateInstance(type, true);
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }
    }
}
