/*
 * Wedding roles stored as one byte and matching WeddingPlayerType. Groom through Guest are the six
 * roles, with None at 0 and Max at 7 on either side of them.
 */
namespace PrideLor.Client.Common
{
    /// <summary>
    /// 婚礼中玩家的身份，与 WeddingPlayerType 同值；None 与 Max 之间的身份在名字前显示称谓
    /// </summary>
    public enum EWeddingPlayerType : byte
    {
        eWeddingPlayerType_None = 0,
        eWeddingPlayerType_Groom = 1,
        eWeddingPlayerType_Bride = 2,
        eWeddingPlayerType_BestMan = 3,
        eWeddingPlayerType_BridesMaid = 4,
        eWeddingPlayerType_Minister = 5,
        eWeddingPlayerType_Guest = 6,
        eWeddingPlayerType_Max = 7,
    }
}
