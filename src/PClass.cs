/*
 * Shared contracts for the game client: byte- or int-backed enums naming UI states, note and ball
 * kinds, platforms, settings and menu options, plus callback interfaces and the PCallback delegate
 * family that UI and logic classes implement to reach each other. Nothing here runs logic; the
 * enums fix numeric values, so reordering members or inserting one mid-list shifts every later
 * implicit value wherever those numbers are stored or cast. Several enums define aliases or range
 * markers (Begin, End, Max, ENUM_COUNT, NULL) that share a value with a real member instead of
 * adding a new one.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Handbook;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Item;
using System.Collections.Generic;

/// <summary>
/// Numbering starts at 1, so BindUser is 17 and zero is not a named message; inserting a member
/// shifts every later value.
/// </summary>
public enum PEventMessage:byte
{
    Login = 1,
    Payment,
    UserCenter,
    LoginOut,
    BindAccount,
    SwitchAccount,
    InviteFriend,
    EnterWorld,
    ExitWorld,
    ContactUs,
    Match,
    Announcement,
    IntegralWall,
    AntiAddiction,
    VIP,
    UploadPhotoNotice,
    BindUser
}

/// <summary>
/// Receives the ItemBagFilter value that a filter click selected.
/// </summary>
public interface IItemBagFilterHandler
{
	void OnClickFilter(ItemBagFilter filter);
}

public interface IHandbookUI_LibraryHandler
{
	void OnClickItem(CHandbookInfo handbookInfo);
	void OnDragItem();
}

/// <summary>
/// Callback delegates for zero to three arguments, overloaded by generic arity so one name covers
/// every signature.
/// </summary>
public delegate void PCallback();
public delegate void PCallback<T>(T arg1);
public delegate void PCallback<T,U>(T arg1, U arg2);
public delegate void PCallback<T, U, V>(T arg1, U arg2, V arg3);

public interface IMailContentBtnFactory
{
    //可以进行筛选的关键词
    string Tag { get;}

    //Btn的类型，MailContentBtnType.OpenURL / MailContentBtnType.Copy
    MailContentBtnType BtnType { get;}

    /// <summary>
    /// Produces a button object; per the contract below, its Title and Content may be read only
    /// after Init has run.
    /// </summary>
    IMailContentBtn CreateMailContentBtn();
}

public interface IMailContentBtn
{
    //须满足已经执行Init方法
    string Title { get;}

    //须满足已经执行Init的方法
    string Content { get;}

    //确保传入tagContent包含了所有tagContent值，content是剩余匹配文本部分
    void Init(string content, string tagContent);

    void OnClick();
}

/// <summary>
/// Playback handle for one voice message identified by VoiceUrl, driven by StartPlayVoice and
/// StopPlayVoice.
/// </summary>
public interface IChatVoiceHander
{
    bool AutoStop { get; }

    string VoiceUrl { get; }

    void StartPlayVoice();

    void StopPlayVoice();
}

/// <summary>
/// Values are explicit and not contiguous: 35, 37, 38, 44, 55, 56, 59 and 60 are unassigned, so
/// looping from None to Max hits numbers that match no member.
/// </summary>
public enum Platform_Type : byte
{
	None = 0,
	Internal = 1,
	DownJoy = 2,
	UCWeb = 3,//UC
	Tencent = 4,  /// //企鹅
	WL91 = 5,  /// //91
	MIUI = 6, /// 小米
	IOS = 7,
    QH360 = 8 , /// //360
    BAIDU =9 , // /// /百度
    KUWO = 10,// /// /酷我
    I4399 = 11,
    PPHelp = 12,/// PP助手
    TTDT=13, /// /掌上微点淘淘电台
    KINGSOFT =14 , /// /猎豹

    Efunfun=15, /// //风云
    GAMECENTER =16 , /// /游戏中心
    YUENAN =17,
    DDL =18, /// /顶点
    OPPO=19,

    WDJ =20, // /豌豆荚
    KUAIYONG=21 , /// /快用
    TONGBUTUI =22 , /// /同步推
    ANZHI =23,
    LENOVO =24 , /// /联想

    ALIBABA=25 , /// /阿里
    YINGYONGHUI=26 , /// /应用汇
    SGMY =27 , ///11 ///shuang
    VIVO =28 , /// //VIVO
    XUNLEI =29 , /// //迅雷


    SY37 =30,
    ENG_DDL=31 , /// //english version for play store (temporarily use for playstore release test)
    HUAWEI=32 , //huawei
    THAILAND=33 , /// //泰国
    INDONESIA =34,
    MUMAYI = 36,
    KUGOU = 39, /// /酷狗
    AMIGO = 40, /// /amigo
    PPW = 41, /// /pp助手
    AISI = 42, /// /爱思微信电台
    YYGAME =43 , ///11 ///YY游戏中心
    ITOOLS = 45, /// /爱思微信电台


    BRAZIL = 46 , /// /巴西
    PPS = 47, /// /PPS
    DOUDOU =48 , /// /豆豆
    YOUYOU =49 , ///PlatUU2 ///优优音乐
    KOREA =50 , ///韩国


    JIEJI =51 , ///节奇
    DIANXIN =52 , ///电信
    YOUKU =53 , ///优酷
    KUPAI =54 , ///酷派
    XY =57 , ///  XY 十万三天


    KY7659 = 58 , //7659
    IIAPPLE=61 , ///iiapple
    INDIA =62 , ///印度
    SAUDI =63 , ///沙特
    TURKEY = 64 , ///土耳其
    /// <summary>
    /// Takes the next value after TURKEY, so Max is 65 and marks the end of the range rather than a
    /// platform.
    /// </summary>
    Max,
}

public interface IOnMallUICategoryHandle  
{  
    
    void OnMallUICategoryChange(MallUICategory type);  

}  

public interface IOnSortHandle<T>  
{  
    void OnSort(T t);  

}  

public enum EOSU_OPERATOR_TYPE : byte
{
	EOSU_OPERATOR_TYPE_CLICK = 0,//点击
	EOSU_OPERATOR_TYPE_SHORTSLIDE,// 短滑动

	EOSU_OPERATOR_TYPE_PRESSON,//长按
	EOSU_OPERATOR_TYPE_SLIDE,// 长滑动
	EOSU_OPERATOR_TYPE_ROUNDTAG//环标
}
/// <summary>
/// Shares names with EOSU_OPERATOR_TYPE but not numbers: ROUNDTAG is 3 here and 4 there, so casting
/// ROUNDTAG across to EOSU_OPERATOR_TYPE yields EOSU_OPERATOR_TYPE_SLIDE.
/// </summary>
public enum ESUPEROSU_OPERATOR_TYPE : byte
{
	CLICK = 0,//点击

	SHORTSLIDE,// 短滑动

	LONGPRESS,//长按

	ROUNDTAG,//环标

	BROKENSLIDE//残滑动
}

/// <summary>
/// 玩家名称称谓接口基类，用于管理玩家名字、称谓的显示
/// </summary>
public interface PlayerTitleBase
{
	/// <summary>
	/// Read-write link to the player that owns this title.
	/// </summary>
	PlayerBase OwnPlayer
	{
		get;
		set;
	}

	GameObject GameObject { get; }

	GameObject RoleNameAreaObject { get; }

	void EnableTitle(bool isEnable);

	/// <summary>
	/// 设置玩家名称
	/// </summary>
	/// <param name="name"></param>
	/// <param name="bMain">自身的角色</param>
	void SetPlayerName(string name, bool bMain);

	/// <summary>
	/// 设置Npc名称
	/// </summary>
	/// <param name="name"></param>
	void SetNpcName(string name);

	void SetClothEffectTransformTitle(uint clothEffectTransformID);

	void RefreshPos_TransformTitle();

	void ResetTransformTitleScale(float scale);

	/// <summary>
	/// 设置舞团
	/// </summary>
	/// <param name="danceGroup"></param>
	/// <param name="posLev"></param>
	/// <param name="badgeid"></param>
	void SetDanceGroup(string danceGroup, byte posLev, byte badgeid, byte effectId);

	/// <summary>
	/// 开始创建勋章
	/// </summary>
	/// <param name="dicMedalIcon"></param>
	void StartCreateMedalIcon(Dictionary<byte, string> dicMedalIcon);

	/// <summary>
	/// 设置勋章图标
	/// </summary>
	/// <param name="dicObj"></param>
	void SetMedalIcon(object dicObj);

	/// <summary>
	/// 修改舞团职位
	/// </summary>
	/// <param name="position"></param>
	void ChangeDanceGroupPos(byte position);

	/// <summary>
	/// 修改舞团徽章效果
	/// </summary>
	/// <param name="nBadge"></param>
	/// <param name="nEffect"></param>
	void ChangeDanceGroupTuanhuiBadgeAndEffect(ushort nBadge, ushort nEffect);

	/// <summary>
	/// 移除舞团
	/// </summary>
	void RemoveDanceGroup();

	/// <summary>
	/// 可设置婚礼身份
	/// </summary>
    /// <param name="type"></param>
    /// <param name="name"></param>
	void SetWeddingPlayerType(byte type, string name);

	/// <summary>
	/// 显示勋章
	/// </summary>
	/// <param name="isEnable"></param>
	void EnableMedalIcons(bool isEnable);

	void SetVIPIcon(bool bValid, ushort nLevel);

	void AddExpEffect(int exp);

    /// <summary>
    /// Returns an IEnumerator so it runs as a Unity coroutine over several frames, unlike
    /// UnloadEffectSync below, which returns nothing.
    /// </summary>
    System.Collections.IEnumerator LoadEffectPartAsyn(EffectBase effectBase, ushort nEffectId, bool bShowLoading);

    void UnloadEffectSync( EffectBase effectBase );

	void UnloadPlayerTitleEffect();

	/// <summary>
	/// load weddingRing's icon and set to the playerTitle
	/// </summary>
	/// <param name="weddingRingID"></param>
	System.Collections.IEnumerator LoadWeddingRingAsync(uint weddingRingID);

	void ShowSevenColor(uint suitID);

	void SetSevenColor(bool show);
}

/// <summary>
/// IClothEffectPack的种子
/// </summary>
public interface IClothEffectSeed
{
    /// <summary>
    /// Sources of candidate items: all cloths, cloths of one ItemCloth_Type, or seals, with
    /// CheckItem testing a single item.
    /// </summary>
    List<CItemBase> GetClothList();

    List<CItemBase> GetClothListByType(ItemCloth_Type type);

    List<CItemBase> GetSealList();

    bool CheckItem(CItemBase itemBase);
}

public interface IClothEffectPickItemListener
{
    /// <summary>
    /// ChooseItem, PickType and Filter describe the current pick; OnChooseItem reports the item
    /// type that was selected.
    /// </summary>
    uint ChooseItem { get; }

    EClothEffectPickType PickType { get; }

    PrideLor.Client.Logic.Cloth.ClothEffectFilter Filter { get; }

    void OnChooseItem(uint itemType);

    GameObject PickItemPrefab { get; }
}

public interface IUnityLogic
{
    /// <summary>
    /// Three overloads: the shorter ones omit dontDestroyOnLoad, and the longest also takes a
    /// GameObject to use as the target.
    /// </summary>
    PlayerBase CreateRoleLogic(BriefAttr briefAttr, bool bVisible, NetReadBuffer itemBuf, NetReadBuffer geneBuf);
    PlayerBase CreateRoleLogic(BriefAttr briefAttr, bool bVisible, NetReadBuffer itemBuf, NetReadBuffer geneBuf, bool dontDestroyOnLoad);
    PlayerBase CreateRoleLogic(GameObject targetObject, BriefAttr briefAttr, bool bVisible, NetReadBuffer itemBuf, NetReadBuffer geneBuf, bool dontDestroyOnLoad);

    PlayerBase CopyLogic(PlayerBase srcPlayer, GameObject targetGO);

    System.Collections.IEnumerator BackToWorld(UIFlag flag, BackToWorldData data);

    bool JudgeInStage();
    void ShowUISync(UIFlag showID, object exData);
    /// <summary>
    /// Same as the two-argument form but also passes hideID, a UIFlag for a UI to hide in the same
    /// call.
    /// </summary>
    void ShowUISync(UIFlag showID, object exData, UIFlag hideID);
    /// <summary>
    /// Sync and coroutine forms coexist; the IEnumerator-returning members are meant to run as
    /// Unity coroutines.
    /// </summary>
    System.Collections.IEnumerator ShowUIAsync(UIFlag showID, object exData);
    void HideUI(UIFlag hideID);
    System.Collections.IEnumerator DestoryAllUIAsync();

    System.Collections.IEnumerator LoadMatch(byte[] stageInfo);
    void DestoryAllUI();
    bool IsInShowUI(UIFlag uiFlag);
    void ShowToast(string toast);
    void IOSSavePhotos(string path, string filename);
    void MobclickAgentEvent(string eventName);    
    PrideLor.Client.Logic.IScenceType AddCompent(PrideLor.Client.Logic.ScenceType type);
    IPlayerMoveController AddMoveController(GameObject go);
    void AddAnimationEvent(string clipName, Animation ani, GameObject bindGo, GameObject target, string funcName);
    void AddUICamera(GameObject go);
    System.Collections.IEnumerator ShowSwitching(bool isShowProgress, int nPercentCount);
    void HideSwitching();
    void SetMainUI(UIFlag flag);
}

#region Rainbow 狂欢节
public enum RhythmOperatorType : byte
{
    /// <summary>
    /// Defined by forward reference to Press, so Begin is 0 and equals Press; C# allows naming a
    /// later member here.
    /// </summary>
    Begin = Press,
    Press = 0,
    Release = 1,
    Drag = 2,
    End = 3
}

public enum RhythmBallType : byte
{
    Begin = 0,
    Click = 1,
    DoubleClick = 2,
    BevelTR = 3,
    BevelBL = 4,
    LongPress = 5,
    DoubleLongPress = 6,
    SlideByArc = 7,
    Batter = 8,

    End = 9,
    /// <summary>
    /// Range markers alias real values: Null and INVALID are 0, and Max and ENUM_COUNT are 9, so
    /// the eight playable kinds are 1 to 8.
    /// </summary>
    Null = Begin, INVALID = Begin, Max = End, ENUM_COUNT = End
}

public enum RhythmBallRange : int
{
    /// <summary>
    /// Int-backed so Right can be -1; the three values form a signed side indicator around 0.
    /// </summary>
    Right = -1,
    Range = 0,
    Left = 1
}

public enum RhythmClickEffect : byte
{    
    /// <summary>
    /// Begin aliases Click at 0 and End is 3, so a loop from Begin to below End visits each of the
    /// three effects once.
    /// </summary>
    Begin = Click,
    Click = 0,
    Circle = 1,
    Trail = 2,  
    End = 3,
    Max = End, ENUM_COUNT = End
}

/// <summary>
/// Flags enum: each primary color owns one bit, so RY is 0x03, RB is 0x05, YB is 0x06 and RYB is
/// 0x07, while Ignore uses bit 0x08 apart from the colors.
/// </summary>
[System.FlagsAttribute]
public enum RainbowBeatType : byte
{
    None = 0x00,
    Red = 0x01,
    Yellow = 0x02,
    Blue = 0x04,
    RY = Red | Yellow,
    RB = Red | Blue,
    YB = Yellow | Blue,
    RYB = Red | Yellow | Blue,
    Ignore = 0x08,
}

[System.FlagsAttribute]
public enum RainbowBallType : byte
{
    None = 0x00,
    [System.ComponentModel.Description("红色")]
    Red = 0x01,
    [System.ComponentModel.Description("黄色")]  
    Yellow = 0x02,
    [System.ComponentModel.Description("蓝色")]    
    Blue = 0x04,
    [System.ComponentModel.Description("绿色")]   
    RY = Red | Yellow,
    [System.ComponentModel.Description("紫色")]   
    RB = Red | Blue,
    [System.ComponentModel.Description("橙色")]   
    YB = Yellow | Blue,
    [System.ComponentModel.Description("黑色")]   
    RYB = Red | Yellow | Blue,

    /// <summary>
    /// Implicitly RYB plus one, so Max is 8; it is a count marker, not a color combination.
    /// </summary>
    Max,
    Empty = None,
    /// <summary>
    /// These aliases share values with the bit combinations, e.g. Green equals RY (3), so a value
    /// of 3 may print as either name.
    /// </summary>
    Green = RY, Purple = RB, Orange = YB, Pink = RYB
} 
#endregion

#region 试听
public enum AuditionBallType : byte
{
    None = 0,
    Up,
    Down,
    Left,
    Right,
    End,
    /// <summary>
    /// Max aliases End (5), one past the four directions 1 to 4.
    /// </summary>
    Max = End
}

public enum AuditionBallRange : int
{
    Right = -1,
    Range = 0,
    Left = 1
}


public enum AuditionBeatType : byte
{
    /// <summary>
    /// Starts at 0, unlike AuditionBallType where Up is 1, so casting one to the other shifts the
    /// direction by one.
    /// </summary>
    Up,
    Down,
    Left,
    Right,
    Space
}

#endregion 试听

#region 游戏设置
public enum GameSettingType : byte
{
    None            = 0,
    AcceptInviteRoom = 1,
    LBS = 2,
    WifiDownload = 3,
}
#endregion 游戏设置

#region Ranking排行榜类型
public enum ERankingDetailType : byte
{
    CurrentWeek = 0,
    LastWeek = 1,
    Active = 2,
}

/// <summary>
/// A struct holding a List reference: copies share the same list, and default(RankingParam) leaves
/// m_ColTitleNames and m_strTitle null.
/// </summary>
public struct RankingParam
{
    public byte m_nTypeId;
    public string m_strTitle;
    public List<string> m_ColTitleNames;
    public bool m_activeOpen;
};
#endregion Ranking排行榜类型

#region recordList
public enum RecordPageType : byte
{
    RecordPageType_Tod = 1,
    RecordPageType_Yes = 2,
    RecordPageType_BefYe = 3,
    Max,
    /// <summary>
    /// Max takes 4, one past the three pages 1 to 3, and RecordPageType_End aliases it.
    /// </summary>
    RecordPageType_End = Max,
}
#endregion recordList

public enum RankingType : byte
{
    ShopaHolic = 0,
    TrumpetKing = 1,
    UpgradeTopMan = 2,
    HonorDance = 3,
    StarCouple = 4,
    Collector = 5,
    ShiningStar = 6,
    MedalPoints = 7
}

public interface ISingleActionHandler
{
    void OnPoseSingleAction(PrideLor.Client.Data.Pose.PoseInfo info);
}

public interface IStarShowGreetHandle
{
    void OnGreet(string str,Vector3 screenPos);
    void OnHideGreet();
}

public interface IShareContent
{
    //分享的内容
    string GetContent();
    //是否可以分享
    bool CanShare();
}
public interface IUpdatePageHandler
{
	/// <summary>
	/// Receives the current page and the total page count, in that order.
	/// </summary>
	void OnUpdatePage(int curPage,int totalPage);
}

public enum LanternStroyType : byte
{
	None = 0,
	StarDust,                           //流星
	ZoneEnter,                          //区域提示
	StageStart,                         //关卡开场
	StageEnd,                           //关卡结束
	/// <summary>
	/// Alias of StageEnd, value 4, so both names compare equal.
	/// </summary>
	ResultStory = StageEnd,             // the story after a stage's result
}

public enum LanternEnterZoneType : byte
{
	Normal = 0,                         //正常的区域进入
	StageWin,                           //赢得关卡胜利
	StageLose,                          //赢得关卡失败
	AfterStory,                         //地图刷新时的进入
}

public enum LanternTweenAlphaType : byte
{
	None,
	PictureUI,                          //区域图片UI
	PictureList,                        //两侧区域图片列表
	MainCoverUI,                        //区域图片和星团UI
	SectionUI,                          //关卡名称
	SectionList,                        //两侧关卡名称列表
	Alpha_Director,
	Alpha_Book,
	Alpha_ExistBtn,
	Alpha_Portrait,
	Alpha_Section,
	LanternControl,
	Back,
	Star,
	CurrentZone,
	/// <summary>
	/// NULL aliases None at 0; the real entries run from 1 up to CurrentZone at 14.
	/// </summary>
	NULL = None,
}

#region EWelfareType

public enum EWelfareType : byte
{
    None,
    Checkin,
    ReChargeCumulation,
    CDkey,
    InviteCode,
    SevenDaysGifts,
    SevenDaysGole,
    PlatformPrivileges,
    VIP,
    MonthCard,
    InvitationCode,//大厅新邀请码
    Activeness,//大厅活跃值
    /// <summary>
    /// Max is 12, one past the last welfare entry, Activeness at 11.
    /// </summary>
    Max,
}
#endregion

#region 大厅福利相关

/// <summary>
/// Per-entry contract for welfare buttons: a click action, an open check, a sprite name and an
/// on/off state.
/// </summary>
public interface IWelfare
{
    //激活
    void OnClickBtn();
    //是否打开
    bool IsOpening();
    //按钮图标名称
    string GetSpritName();
    //按钮状态,true代表开启,false代表关闭
    bool GetState();
}
#endregion

#region GuideOsu

public enum GuideOsuDescripIndex : byte
{
    NpcShowDance = 1,
    NpcShowEnd,

    /// <summary>
    /// Jumps to 5, leaving 3 and 4 unnamed, so the steps that follow run from 6 to 14 with
    /// GuideComplete last.
    /// </summary>
    ShowClickBubble = 5,
    ShowClickOperator,
    FirstRound,
    FirstRoundEnd,
    ShowSlideBubble,
    SecondRound,
    SecondRoundEnd,
    GuideEnd,
    GuideClickSetting,
    GuideComplete
};

#endregion

#region CatWalkSwitchUI

public enum CatWalkSwitchUIType : int
{
    Normal = 0,
    WaittingToBattle = 1
}

#endregion

#region DownLoadTipsBox

public enum DownLoadTipsBoxType : byte
{
    Update = 0,
    DownLoad
}

#endregion
#region OptionList
public enum OptionListType : byte
{
    DanceGroupHallOption,
    ManageDanceGroupMember,
    ManageApplication,
    /// <summary>
    /// Alias of DanceGroupHallOption, value 0.
    /// </summary>
    DanceGroupHall = DanceGroupHallOption,
};
public enum OptionType : byte
{
    Scan,
    Add,
    Forbid,
    Private,
    Delete,
    ReworkNotes,
    Follow,
};
#endregion
#region HandbookUI
public enum HandbookUIType : byte
{
    Cloth,
    ClothEffect,
};
#endregion

#region GameExitBox

public enum GameExitBoxType : byte
{
    Default = 0,
    NetUpdate,
    NetDownLoad,
}

#endregion

#region 设置菜单项
public enum DragSettingItems : byte
{
    RejectMessage = 0,
    FixedCamera,
    EmptyScene,
    MoneyFirst,
    AcceptInviteRoom,   //接受消息
    ClothEffectControl, //套装效果选择开关
    WorldMapEffect,     //大厅地图特效
    WorldMapGyro,       //大厅地图陀螺
    ShareLocation,      //允许进入大厅时分享位置
    /// <summary>
    /// Implicit values run 0 to 9 in declaration order, so inserting a setting renumbers every one
    /// after it.
    /// </summary>
    NetWorkType         //检测进入网络并弹出提示
}
#endregion

#region ClothEffectPick

public enum EClothEffectPickType : byte
{
    Replace,
    LevelUp,
};

#endregion

#region Function
public enum FunctionType : byte
{
    None = 0,
    VIP,
};
#endregion

#region  itemBag

/// <summary>
/// 物品筛选类
/// </summary>
public enum ItemBagFilter : byte
{
    /// <summary>
    /// ALL is 0 and Max is 12, one past TATTOO at 11.
    /// </summary>
    ALL     = 0,
    HAIR,
    JACKET,
    PANT,
    SHOES,
    PROPS,
    BADGE,
    HANDWING,
    WEDDINGRING,//婚戒
    OTHER,
    VEHICLE,
    TATTOO,
    Max
};

#endregion

#region Gender
/// <summary>
/// 角色性别
/// </summary>
public enum Gender
{
    /// <summary>
    /// Int-backed with UNKNOW at 0, so default(Gender) and an unset field read as UNKNOW.
    /// </summary>
    UNKNOW = 0,
    MALE = 1,
    FEMALE = 2,
};

#endregion

#region MailContentBtnFactory
/// <summary>
/// 点击打开URL，点击弹出复制对话框
/// </summary>
public enum MailContentBtnType : byte
{
    OpenURL = 0,
    Copy = 1,
}
#endregion

#region PlatformLogin
public enum AccountType
{
    ANONYMOUS		=0,
	REGISTERED		=1,
	SINA_WEIBO		=2,
	QQ				=3,
	QQ_WEIBO		=4,
	ND91			=5,
	/// <summary>
	/// Values 6 to 10 are unassigned; TYPE1 to TYPE10 run from 11 to 20.
	/// </summary>
	TYPE1			=11,
	TYPE2			=12,
	TYPE3			=13,
	TYPE4			=14,
	TYPE5			=15,
	TYPE6			=16,
	TYPE7			=17,
	TYPE8			=18,
	TYPE9			=19,
	TYPE10			=20
}
#endregion

#region FriendRecommendOptionType
public enum FriendRecommendOptionType : byte
{
    ViewCard, //观看名片
    AddFriend,   //添加好友
    AddBlack,   //拉黑
}
#endregion

#region CeremoonyOptionItemMenu

public enum CeremoonyOption : byte
{
    ViewCard,

    SetRookie,
    CancelRookie,

    AddFriend,
    Chat,
    Kick,
}

#endregion

#region EAmusementDevice

public enum AmusementDevice : int
{
    /// <summary>
    /// Int-backed; None is 0 and the devices run from 1 to 9, ending with ShiGuangDan.
    /// </summary>
    None = 0,
    MuMa,
    DengZi,
    ChangYi,
    FanMaiJi,
    QiuQian,
    TuiQiuQian,
    XiaoXiong,
    QianShuiTing,        //幸运转盘
    ShiGuangDan,         //时光蛋（小熊三期）
}

#endregion

#region AmusementOptionItemMenu

public enum AmusementOption : byte
{
    ViewCard,

    AddFriend,
	AddCouple,

	AddBlack,
    Chat,
    SetHost,
    Kick,

	AddToDanceGroup,
}

#endregion
