namespace PrideLor.Client.Common
{
	/// <summary>
	/// 分享平台
	/// </summary>
	public enum SharePlatform : byte
	{
		/// <summary>
		/// Qzone is 0, so an unset value selects it.
		/// </summary>
		Qzone = 0,
		SinaWeibo = 1,
		WeChat = 2
	}
}
