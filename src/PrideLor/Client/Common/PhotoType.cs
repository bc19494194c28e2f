namespace PrideLor.Client.Common
{
	/// <summary>
	/// 图片类型
	/// </summary>
	public enum PhotoType : byte
	{
		/// <summary>
		/// Small is 0, so an unset value reads as the small picture.
		/// </summary>
		Small = 0,
		Big   = 1
	}
}
