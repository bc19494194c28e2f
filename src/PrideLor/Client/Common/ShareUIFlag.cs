namespace PrideLor.Client.Common
{
	/// <summary>
	/// 分享界面类型
	/// </summary>
	public enum ShareUIFlag : byte
	{
          /// <summary>
          /// Mall and Studio are 1 and 2; Max (3) is a bound.
          /// </summary>
          None = 0,
        Mall = 1,
        Studio = 2,
        Max = 3,
        // Other names callers give the no-share window.
        eShareUI_None = None
      }
}
