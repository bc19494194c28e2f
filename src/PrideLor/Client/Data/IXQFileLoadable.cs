/*
 * A single contract: Load fills the object from an XQFileStream and returns a bool.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Data
{
	public interface IXQFileLoadable
	{
		bool Load(XQFileStream file);		// 从file文件进行加载
	}
}
