namespace PrideLor.Client.Common
{
	/// <summary>
	/// 性别类型
	/// </summary>
	public enum Sex_Type : byte
	{
		/// <summary>
		/// Zero means no sex is set; Male is 1 and Female 2.
		/// </summary>
		None = 0,
        Male = 1,	// 男
        Female = 2  // 女
	}
}
