using PrideLor.Client.Common;
using UnityEngine;

namespace PrideLor.Client.Loader
{
	public enum DownLoadAssetType : byte
	{
		/// <summary>
		/// Zero means no asset type; the kinds are 1 to 7 and MAX is 8.
		/// </summary>
		None = 0,
		ConfigVersion,	// 版本配置文件
		AssetConfig,	// 资源配置文件
		Texture,		// 图片资源
		Text,			// 文字资源

		Audio,			// 音乐资源
		Movie,			// 视频资源（实际是二进制没有经过变化的）
		AssetBundle,	// AssetBundle资源

		MAX
	}
}
