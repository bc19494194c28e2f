/*
 * Registers this scene event item with CSceneBehaviour.Current and exposes its serialized
 * AmusementEvent as a byte ID. Registration is tried in Awake and retried every Update until a
 * current scene behaviour exists.
 */
using UnityEngine;

//为场景的动画播放，做的一个事件
//多人房的房主设置这个item动画设置，在场景全服广播

using PrideLor.Client.Common;

public class SceneEventItem : MonoBehaviour
    , ISceneEventItem
{
    [SerializeField]
    AmusementEvent m_EventID;    
    /// <summary>
    /// Set once registration succeeds, so each frame after that skips the retry.
    /// </summary>
    bool m_IsRegister = false;

    public byte EventID
    {
        get{return (byte)m_EventID;}
    }
    public GameObject Go
    {
        get{return this.gameObject;}
    }
    void Awake()
    {
        // 注册到CSceneBehaviour里面
        if (null != CSceneBehaviour.Current)
        {
            CSceneBehaviour.Current.RegisterSceneEventItem(this);
            m_IsRegister = true;
        }
	}

    void Update()
    {
        if (!m_IsRegister)
        {
            if (null != CSceneBehaviour.Current)
            {
                CSceneBehaviour.Current.RegisterSceneEventItem(this);
                m_IsRegister = true;
            }
        }
    }
}
