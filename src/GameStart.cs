/*
 * At Awake, publishes the serialized UI font through GlobalValue.s_UIFont for other code, then
 * logs the serialized font material.
 */
using UEInput = UnityEngine.Input;
using UnityEngine;

/// <summary>
/// 挂载需要在游戏启动时执行的脚本
/// </summary>
public class GameStart : MonoBehaviour
{
    [SerializeField]
    private UIFont m_UIFont;
    [SerializeField]
    private Material m_FontMaterial;

    void Awake()
    {
        GlobalValue.s_UIFont = m_UIFont;
        InitFontData();
    }

    private void InitFontData()
    {
        Debug.Log("Useless variable," + m_FontMaterial);
    }
}
