using UnityEngine;

/// <summary>
/// CatWalk 活动 -> 底部的 点
/// </summary>
public class CatWalkMainUI_PointLine : MonoBehaviour
{
    /// <summary>
    /// The judge indicator dots. Every dot gets the same brightness.
    /// </summary>
    [SerializeField]
    private UISprite[] m_picPoint = null;

    /// <summary>
    /// 这个区域的 评委点亮状态
    /// </summary>
    /// <param name="isLight"></param>
    public void SetPointLineIsLight(bool isLight)
    {
        Color tempColor = Color.white;
        for (int i = 0; i < m_picPoint.Length; i++)
        {
            // Lit dots are fully opaque white, and unlit dots are white at 0.3 alpha.
            tempColor.a = (isLight ? 1f : 0.3f);
            m_picPoint[i].color = tempColor;
        }
    }
}
