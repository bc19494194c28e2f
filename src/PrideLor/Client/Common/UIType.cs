/*
 * Int-based UI kinds; Normal is 0, so a default value is a non-menu UI.
 */
namespace PrideLor.Client.Common
{
	public enum UIType
	{
		Normal = 0,	// 普通的UI（非MenuUI）
		Menu,		// Menu类型的UI
	}
}
