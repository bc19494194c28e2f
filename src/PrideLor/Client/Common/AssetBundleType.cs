namespace PrideLor.Client.Common
{
    /// <summary>
    /// Kind of a dependency bundle; the name, lower-cased, is the bundle's extension and folder.
    /// Max marks a type not assigned yet.
    /// </summary>
    public enum AssetBundleType : byte
    {
        Texture = 1,
        Material,
        Mesh,
        Shd,
        Anim,
        Prefab,
        Max = 255,
    }
}
