namespace PrideLor.Client.Common
{
	/// <summary>
	/// Aquarius is 0 and Capricornus 11; the list starts at Aquarius, so reordering it changes
	/// every stored value.
	/// </summary>
	public enum eConstellation : byte
	{
		Aquarius,		// 水瓶
		Pisces,			// 双鱼
		Aries,			// 白羊
		Taurus,			// 金牛
		Gemini,			// 双子
		Cancer,			// 巨蟹
		Leo,			// 狮子
		virgo,			// 处女
		libra,			// 天枰
		Scorpio,		// 天蝎
		Sagittarius,	// 射手
		Capricornus,	// 摩羯
	}

	public enum eChatTextColor : byte
	{
		/// <summary>
		/// None is 0, so the first real colour, purple, is 1.
		/// </summary>
		None,
		ChatColor_Purple,		// 紫色
		ChatColor_SkyBlue,		// 天蓝
		ChatColor_Blue,			// 蓝色
		ChatColor_Yellow,		// 金色
		ChatColor_DarkYellow,	// 深黄色
		ChatColor_LightColor,	// 橙黄色
		ChatColor_White,		// 白色
		ChatColor_Green,		// 透绿色
		ChatColor_BrightGreen,	// 嫩绿色
		ChatColor_Red,			// 红色
		ChatColor_Orange,		// 橙色
		ChatColor_SilverWhite,	// 银白色
		ChatColor_Pink1,		// 粉红色
		ChatColor_Blue1,		// 湖蓝色
		ChatColor_Gree1,		// 深绿色
	}
}
