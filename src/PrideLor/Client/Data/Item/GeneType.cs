namespace PrideLor.Client.Data.Item
{
    /// <summary>
    /// Kinds of the genes an item gives (GeneInfo.m_nGeneType).
    /// </summary>
    public enum GeneType
    {
        NONE = 0,
        APPEARANCE,
    }
}
