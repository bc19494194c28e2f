/*
 * TopLeft to BottomRight fill a 3x3 grid row by row as 0 to 8; Default is 9.
 */
namespace PrideLor.Client.Common
{
	/// <summary>
	/// Toast显示位置
	/// </summary>
	public enum ToastPos : byte
	{
		TopLeft = 0,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
		Default,
	}
}
