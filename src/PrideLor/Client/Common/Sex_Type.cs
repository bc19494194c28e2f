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
        Female = 2, // 女
        // Other spellings the callers use for the same values; None on an item means either sex.
        Sex_Both = None,
        Any = None,
        Sex_Male = Male,
        Sex_Female = Female,
        Sex_male = Male,
        Sex_female = Female,
        SEX_MALE = Male,
        SEX_FAMALE = Female
	}
}
