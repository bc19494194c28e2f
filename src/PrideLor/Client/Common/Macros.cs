using System;
using UnityEngine;
using PrideLor.Client.Common;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// These byte values are what GameMsg_C2S_CreateStudio and TryEnterMyStudio send. Max marks the
    /// end of the range and is not a real studio type.
    /// </summary>
    public enum StudioType : byte
    {
		None = 0,
		Single = 1, //単人Studio
		Multiple = 2, //多人Studio
		Lover = 3, //情侣Studio
		Star = 4, //明星Studio
		Max = 5,
    }
    /// <summary>
    /// Values match the byte carried by the studio state change messages.
    /// </summary>
    public enum StudioState : byte
    {
        None = 0,
        Free = 1, 
        Ready = 2,//すべてReady
        End  = 3,//動画は終わったし
    }
    /// <summary>
    /// Values match the byte in GameMsg_C2S_StudioChangePlayerState and NotifyStudioPlayerState.
    /// </summary>
    public enum StudioPlayerState : byte
    {
        Free = 0, //Free
        Ready = 1, //Ready
    }
    public enum ETShowState : byte
    {
        ETShowState_None			= 0,
        /// <summary>
        /// 采访报名中
        /// </summary>
        ETShowState_SigningUp		= 1,
        /// <summary>
        /// 采访准备中
        /// </summary>
        ETShowState_Preparing		= 2,
        /// <summary>
        /// 采访已开场
        /// </summary>
        ETShowState_Entering		= 3,
        /// <summary>
        /// 采访战斗中
        /// </summary>
        ETShowState_Fighting		= 4,
        /// <summary>
        /// 采访已结束
        /// </summary>
        ETShowState_End				= 5
    }
	public enum LiveRoomStatus:byte
	{
        Idle = 0,//空闲状态
        Preparing = 1,//正在打开房间
        Waiting = 2,//房间已打开，等待参赛方匹配
        Playing = 3,//正在进行比赛
        Ending = 4,//比赛已结束
        End = 5,//房间已关闭
        SongReady = Playing//the song is set and the match starts
	}
}

namespace PrideLor.Client.Logic.Studio
{
    /// <summary>
    /// Members take implicit values starting at Success = 0. Inserting or reordering members shifts
    /// every later code, which would then misread server error bytes.
    /// </summary>
    public enum ChangeStudioActionError : byte
    {
        Success,
        /// <summary>
        /// 不在摄影棚中
        /// </summary>
        NotInPhotoRoom,
        /// <summary>
        /// 不是Host玩家
        /// </summary>
        NotHost,
        /// <summary>
        /// 摄影游戏已开始，不能更换
        /// </summary>
        RoomNotStarted,
        /// <summary>
        /// 没有所更换的姿势Id
        /// </summary>
        NotSuchAction,
        /// <summary>
        /// 摄影棚类型不支持或者不同，更换姿势失败（例如：单人摄影搞使用了组合Action，后台检查出来）
        /// </summary>
        RoomNotSupport,
        /// <summary>
        /// 道具数目不足，目前还没有地方使用道具(激情靠Client判断)
        /// </summary>
        NotEnoughItemCount,
        /// <summary>
        /// 数据非法
        /// </summary>
        InvalidData,
        /// <summary>
        /// 未知原因
        /// </summary>
        Unkonwn,
    };

    /// <summary>
    /// Implicit numbering from 0 applies here too, so member order must match the server's codes.
    /// </summary>
    public enum ChangeStudioBGError : byte
    {
        Success,
        /// <summary>
        /// 不在摄影棚中
        /// </summary>
        NotInPhotoRoom,
        /// <summary>
        /// 不是Host玩家
        /// </summary>
        NotHost,
        /// <summary>
        /// 已经开始了，无法更换背景
        /// </summary>
        RoomStarted,
        /// <summary>
        /// 无此背景Id
        /// </summary>
        NotSuchBG,
        /// <summary>
        /// 不支持此背景
        /// </summary>
        RoomNotSupport,
        /// <summary>
        /// 无足够道具支持
        /// </summary>
        NotEnoughtItemCount,
        /// <summary>
        /// 数据非法
        /// </summary>
        InvidData,
        /// <summary>
        /// 未知错误
        /// </summary>
        Unknown,
    }

	/// <summary>
	/// Implicit numbering: Success is 0 and InvalidData is 6. Keep the order aligned with the
	/// server.
	/// </summary>
	public enum ChangeStudioStateError : byte
	{
		Success,
		/// <summary>
		/// 不在摄影棚
		/// </summary>
		NotInPhotoRoom,
		/// <summary>
		/// 不是host玩家
		/// </summary>
		NotHost,
		/// <summary>
		/// 有玩家没准备好
		/// </summary>
		NotAllPlayerReady,
		/// <summary>
		/// 摄影房间不存在
		/// </summary>
		RoomStateNotExist,
		/// <summary>
		/// 状态没变
		/// </summary>
		NotChange,
		/// <summary>
		/// 数据非法
		/// </summary>
		InvalidData,
	}

	/// <summary>
	/// Codes are 0 Success, 1 NotInRoom and 2 NotHost, as carried in the close failure byte.
	/// </summary>
	public enum CloseStudioError : byte
	{
		Success,
		/// <summary>
		/// 你不在该房间内
		/// </summary>
		NotInRoom,
		/// <summary>
		/// 不是主人
		/// </summary>
		NotHost,
	}
}
