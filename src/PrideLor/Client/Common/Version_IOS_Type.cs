namespace PrideLor.Client.Common
{
	/// <summary>
	/// 版本类型
	/// </summary>
	public enum Version_IOS_Type : byte
	{
		/// <summary>
		/// Official is 0, so an unset value reads as official.
		/// </summary>
		Official = 0,
		Escape = 1
	}
}
