using PrideLor.Client.Common;
/// <summary>
/// External Data For UIMall.
/// </summary>

public class UIMallExData
{
	/// <summary>
	/// The mall category passed in when the mall screen is opened.
	/// </summary>
	public MallUICategory m_Category;
}
