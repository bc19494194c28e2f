namespace PrideLor.Client.Network.Gene
{
    /// <summary>
    /// How a gene lasts: for ever, or counted down while it is being read.
    /// </summary>
    public enum GeneAction : byte
    {
        Gene_None = 0,
        Gene_Peruse,
    }
}
