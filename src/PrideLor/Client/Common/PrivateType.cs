namespace PrideLor.Client.Common
{
	/// <summary>
	/// 角色私密类型: 
	/// </summary>
	public enum PrivateType : byte
	{
		/// <summary>
		/// Other is 0, so an unset value means someone else's private data.
		/// </summary>
		Other = 0,
		Me = 1,	 // 自己的私密
		Self = Me,
	}
}
