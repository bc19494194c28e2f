using UnityEngine;

/// <summary>
/// 类别: 资源脚本
/// 名称: MainGame
/// 描述: 主场景
/// </summary>
public class MainGame : MonoBehaviour
{
	void Awake ()
	{
		// Kept across scene loads so this object lives for the whole session.
		DontDestroyOnLoad(this.gameObject);
	}

	void OnClearFontTexture (string s)
	{
	}

	void OnApplicationPause(bool pauseStatus)
	{
	}
}
