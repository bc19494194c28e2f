using System;

namespace PrideLor.Client.Common.Json
{
	public enum JsonType : byte
	{
		/// <summary>
		/// Numbers and strings are both value kinds, 0 and 1; arrays are 2 and objects 3.
		/// </summary>
		Value_Number = 0,		// 值类型
		Value_String = 1,		// 值类型
		Array = 2,				// 数组类型
		Object = 3,				// 任意的object类型
	}
}
