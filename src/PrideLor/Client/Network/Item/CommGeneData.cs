namespace PrideLor.Client.Network.Item
{
    /// <summary>
    /// The gene data an item is built with; DefaultValue stands for an item that carries no gene
    /// of its own.
    /// </summary>
    public class CommGeneData
    {
        public static readonly CommGeneData DefaultValue = new CommGeneData();
    }
}
