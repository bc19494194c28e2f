namespace PrideLor.Client.Common
{
	public enum Pay_Type : byte
	{
		/// <summary>
		/// MB is 1 and MBbind 4; zero means no payment type.
		/// </summary>
		None = 0,
		MB,							//魔币
		MBbindAndGlodCoinPencent,	//魔币绑定加金币百分比
		GlodCoin,					//金币
		MBbind,						//魔币绑定
	}
}
