namespace PrideLor.Client.Common
{
	// 连续签到：签到状态
	public enum SigninState : byte
	{
		/// <summary>
		/// NeedSign to NotYet take 0 to 3, and None is set apart at 9. Zero means signing is
		/// needed.
		/// </summary>
		NeedSign = 0,	// 需要签到
		FullSign,		// 已经全部签到过
		PartSign,		// 但未全部签到，显示领取剩余单元格界面；
		NotYet,       // 由UI程序设置成：圆表示，签到成功！　------状态不存在
		None = 9,		// 不存在
		CanSign = NeedSign,
		unSignIn = NeedSign,
	}
}
