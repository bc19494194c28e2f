// Stand-in for the engine's UnityEngine.AssetBundle: every asset asked for is a blank placeholder (art is not in the repository).
using System;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public Object mainAsset
        {
            get { return Resources.Placeholder(name + "/main", null); }
        }

        /// <summary>
        /// Every name counts as present here, unlike Unity, which answers false for assets the
        /// bundle lacks.
        /// </summary>
        public bool Contains(string name)
        {
            return true;
        }

        public Object Load(string name)
        {
            return Resources.Placeholder(this.name + "/" + name, null);
        }

        public Object Load(string name, Type type)
        {
            return Resources.Placeholder(this.name + "/" + name, type);
        }

        public T Load<T>(string name) where T : Object
        {
            return Load(name, typeof(T)) as T;
        }

        public Object LoadAsset(string name)
        {
            return Load(name);
        }

        public Object LoadAsset(string name, Type type)
        {
            return Load(name, type);
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return Load<T>(name);
        }

        public AssetBundleRequest LoadAsync(string name, Type type)
        {
            return new AssetBundleRequest(Load(name, type));
        }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            return LoadAsync(name, type);
        }

        public AssetBundleRequest LoadAssetAsync(string name)
        {
            return LoadAsync(name, null);
        }

        /// <summary>
        /// The LoadAll forms and GetAllAssetNames give empty arrays, even though Load hands back a
        /// placeholder for any name.
        /// </summary>
        public Object[] LoadAll()
        {
            return new Object[0];
        }

        public Object[] LoadAll(Type type)
        {
            return (Object[])Array.CreateInstance(type, 0);
        }

        public Object[] LoadAllAssets()
        {
            return new Object[0];
        }

        public string[] GetAllAssetNames()
        {
            return new string[0];
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
        }

        /// <summary>
        /// The bytes are ignored; the bundle has no contents and its name is not set from them,
        /// where Unity parses the data.
        /// </summary>
        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            return new AssetBundleCreateRequest(new AssetBundle());
        }

        public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
        {
            return new AssetBundle();
        }

        public static AssetBundle CreateFromFile(string path)
        {
            AssetBundle b = new AssetBundle();
            b.name = System.IO.Path.GetFileNameWithoutExtension(path ?? "");
            return b;
        }

        public static AssetBundle LoadFromFile(string path)
        {
            return CreateFromFile(path);
        }

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            return new AssetBundle();
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        Object m_Asset;

        internal AssetBundleRequest(Object asset)
        {
            m_Asset = asset;
        }

        public Object asset { get { return m_Asset; } }
        public Object[] allAssets { get { return new Object[] { m_Asset }; } }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        AssetBundle m_Bundle;

        internal AssetBundleCreateRequest(AssetBundle bundle)
        {
            m_Bundle = bundle;
        }

        public AssetBundle assetBundle { get { return m_Bundle; } }
    }
}
