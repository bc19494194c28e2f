using PrideLor.Client.Common;

/// <summary>
/// The byte underlying type keeps each value within one byte. Zone_Square and Zone_Activity take
/// the implicit values 1 and 2.
/// </summary>
public enum EWorldSceneZone:byte    //场景地图中房间所在的大的区域（主城，维也纳，圣地亚哥）
{
    /// <summary>
    /// 主城
    /// </summary>
    Zone_Main	=	0,
    /// <summary>
    /// 城镇广场
    /// </summary>
    Zone_Square,
    /// <summary>
    /// 活动场景
    /// </summary>
    Zone_Activity
}
/// <summary>
/// Byte-sized option codes. Vote and Kick take the implicit values 1 and 2.
/// </summary>
public enum LiveRoomOption:byte
{
    /// <summary>
    /// 查看名片
    /// </summary>
    ViewCard = 0,
    /// <summary>
    /// 举报
    /// </summary>
    Vote,
    /// <summary>
    /// 踢出直播间
    /// </summary>
    Kick
}
public enum AmusementHallType
{
    Normal = 0,// 普通欢乐地图
    CatWalk = 1// 秀场地图
}
/// <summary>
/// MAX counts the bag kinds and can size arrays indexed by this enum. It is not itself a bag.
/// </summary>
public enum BagType
{
    //竞舞模式包裹
    Normal =0,
    CatWalkNormal =1,
    CatWalkMyBest = 2,
    CatWalkMallBest = 3,
    MAX = 4,
}

/// <summary>
/// BeOpen and System take the implicit values 3 and 4 after OpenAlone's 2.
/// </summary>
public enum OpenEggType : byte
{
    /// <summary>
    /// 无
    /// </summary>
    None	=	0,          
    /// <summary>
    /// 共同打开
    /// </summary>
    Together=	1,          
    /// <summary>
    /// 开蛋方打开
    /// </summary>
    OpenAlone, 
    /// <summary>
    /// 被开蛋方打开
    /// </summary>
    BeOpen,
    /// <summary>
    /// 系统砸开
    /// </summary>
    System
}

public enum OsuMatchType
{
    NormalOsu = 0, //欢乐竞技赛
    CatWalkOsu  //时装创意赛 
}
