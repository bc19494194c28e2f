namespace PrideLor.Client.UI.Mall
{
    /// <summary>
    /// Price slots of a mall good beyond the numbered prices 1 to 3 (MallGood.m_nIndexInMap):
    /// GUS_EQUIP is the free trial, taken with a trial card, which costs nothing.
    /// </summary>
    public enum GOODS_USESTYLE : byte
    {
        GUS_EQUIP = 100,
    }
}
