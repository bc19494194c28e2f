namespace PrideLor.Client.Data.GeneEffect
{
    /// <summary>
    /// A sprite named by its atlas and sprite name.
    /// </summary>
    public class AtlasSprite
    {
        public string m_AtalasName = string.Empty;
        public string m_SpriteName = string.Empty;
    }
}
