namespace PrideLor.Client.Common
{
    /// <summary>
    /// 婚礼场景 id；礼堂内与 ENmSceneID.E_NMSCENEID_WEDDING 同值，坐骑数据据此区分场景
    /// </summary>
    public enum EWeddingSceneID : ushort
    {
        EWedding_InWeddingSceneID = ENmSceneID.E_NMSCENEID_WEDDING,
    }
}
