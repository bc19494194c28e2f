namespace PrideLor.Client.Common
{
	/// <summary>
	/// 平台定义，请勿随意更改这部分
	/// </summary>
	public enum Platform_Define : byte
	{
		/// <summary>
		/// There are no explicit values: ANDROID is 0, IPHONE 1 and OTHER 2.
		/// </summary>
		ANDROID,
		IPHONE,
		OTHER
	}
}
