namespace PrideLor.Client.Common
{
	/// <summary>
	/// 版本类型
	/// </summary>
	public enum Version_Type : byte
	{
		/// <summary>
		/// Free is 0, so an unset value reads as free.
		/// </summary>
		Free = 0,
		Charge = 1
	}
}
