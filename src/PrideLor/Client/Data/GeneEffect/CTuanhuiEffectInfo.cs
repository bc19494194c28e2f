namespace PrideLor.Client.Data.GeneEffect
{
    /// <summary>
    /// 团徽特效
    /// </summary>
    public class CTuanhuiEffectInfo : CTuanhuiInfoBase
    {
    }
}
