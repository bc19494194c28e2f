/*
 * Keeps the camera across scene loads and clears only its depth buffer after every render.
 */
using UnityEngine;
using PrideLor.Client.Common;

/// <summary>
/// 清除.Net下clear的bug扩展
/// </summary>
[RequireComponent(typeof(Camera))]
public class CameraClearExtend : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void OnPostRender()
	{
		GL.Clear(true, false, Color.black);
	}
}
