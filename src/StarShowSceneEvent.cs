/*
 * Handles a click on a headline stand by passing the stand's serialized sex and rank index to the
 * scene's StarShowScene, which opens that role's info card.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using UnityEngine;

/// <summary>
/// 明星秀展示台
/// </summary>
public class StarShowSceneEvent : MonoBehaviour 
{
    [SerializeField]
    private Sex_Type m_SexType;

    [SerializeField]
    private byte m_Index;

    private StarShowScene m_CurScene; 

    #region 响应函数
    void OnClick() 
    {
        // The scene component is looked up once and cached for later clicks.
        if (m_CurScene == null) 
        {
            SceneBehaviourBase sceneBehaviour = CommonLogicData.CurrentSceneBehaviour;
            if (sceneBehaviour != null) 
            {
                m_CurScene = sceneBehaviour.GetComponent<StarShowScene>();
            }
        }
        if (m_CurScene != null) 
        {
            m_CurScene.OnClickHeadline(m_SexType, m_Index);
        }
        else Debug.LogError("StarShowSceneEvent.OnClick m_CurScene can not be null");
    }
    #endregion
}
