namespace PrideLor.Client.Network.Quest
{
    /// <summary>
    /// Kind of target a quest goal checks, one byte with explicit values.
    /// </summary>
    enum eTargetType : byte
    {
        TARGET_MUSIC = 0,  //歌曲
        TARGET_ITEMUSE = 1, //使用道具
        TARGET_ITEMCOLLECTION = 2, //搜集道具
        TARGET_LEVEL = 3, //成长
        TARGET_HOTVALUE = 4, //好友度
        TARGET_FRIENDCOUNT = 5, //好友数
        TARGET_MARRIAGELEVEL= 6, //情侣
        TARGET_GROUPLEVEL= 7, //舞团等级
        TARGET_SCHOOL = 8, //加入念书群
    };
}
