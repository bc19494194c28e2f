using System.Collections;

namespace cn.sharesdk.unity3d{
	/// <summary>由一个服务器发来的请求授权结果事件的委托。<para>@param state 授权操作状态，@see ResponseState。</para><para>@param type 平台类型，@see PlatformType。</para><para>@param error 发生错误时的详细信息。</para></summary>
	public delegate void	AuthResultEvent(ResponseState state, PlatformType type, Hashtable error);

	/// <summary>取得授权凭证结果事件的委托。<para>@param state 授权操作状态，@see ResponseState。</para><para>@param type 平台类型，@see PlatformType。</para><para>@param credential 取得的授权凭证。</para><para>@param error 发生错误时的详细信息。</para></summary>
	public delegate void	GetCredentialResultEvent(ResponseState state, PlatformType type, Hashtable credential, Hashtable error);

	/// <summary>获取好友列表结果事件的委托。<para>@param state 授权操作状态，@see ResponseState。</para><para>@param type 平台类型，@see PlatformType。</para><para>@param users 获取的用户信息列表。</para><para>@param error 发生错误时的详细信息。</para></summary>
	public delegate void	GetFriendsResultEvent(ResponseState state, PlatformType type, ArrayList users, Hashtable error);

	/// <summary>获取用户信息结果事件的委托。<para>@param state 授权操作状态，@see ResponseState。</para><para>@param type 平台类型，@see PlatformType。</para><para>@param userInfo 获取的用户。</para><para>@param error 发生错误时的详细信息。</para></summary>
	public delegate void	GetUserInfoResultEvent(ResponseState state, PlatformType type, Hashtable userInfo, Hashtable error);

	/// <summary>标识菜单小箭头的方向的枚举。</summary>
	public enum	MenuArrowDirection
	{
		Up					= 1 << 0,
		Down				= 1 << 1,
		Left				= 1 << 2,
		Right				= 1 << 3,
		Any					= Up | Down | Left | Right,
		Unknown				= 0x7fffffff
	}

	/// <summary>表示授权操作状态的枚举。</summary>
	public enum	ResponseState
	{
		Begin	= 0,
		Success	= 1,
		Fail	= 2,
		Cancel	= 3
	}

	/// <summary>分享操作结果事件的委托。<para>@param state 授权操作状态，@see ResponseState。</para><para>@param type 平台类型，@see PlatformType。</para><para>@param shareInfo 调用分享方法，传入的 ShareParams 或 Hashtable。</para><para>@param error 发生错误时的详细信息。</para><para>@param end 对于一键分享而言，只要操作流程结束就会执行此事，而不关心是否成功。需要监听每个平台的分享结果，应该参考此回调方法的描述。</para></summary>
	public delegate void	ShareResultEvent(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end);

}
