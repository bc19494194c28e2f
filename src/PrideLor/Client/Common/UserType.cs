/*
 * A signed byte lets None be -1; VisitorUser is 50.
 */
namespace PrideLor.Client.Common
{
	public enum UserType : sbyte
	{
		None = -1,
		VisitorUser = 50
	}
}
