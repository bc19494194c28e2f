namespace PrideLor.Client.Common
{
	public enum StartType : byte
	{
		/// <summary>
		/// 无
		/// </summary>
		None = 0, 
		/// <summary>
		/// 视觉触发
		/// </summary>
		TriggerStart = 1,  
		/// <summary>
		/// 活动触发
		/// </summary>
		ActivityStart = 2, 
	}
}
