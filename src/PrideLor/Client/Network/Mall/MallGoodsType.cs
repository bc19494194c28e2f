namespace PrideLor.Client.Network.Mall
{
    /// <summary>
    /// Goods list kinds of the mall goods request and reply; cnt is the number of kinds.
    /// </summary>
    public enum MallGoodsType : byte
    {
        recommend = 0,
        cnt,
    }
}
