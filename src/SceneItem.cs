/*
 * Registers a scene device with CSceneBehaviour.Current and exposes its serialized settings:
 * device ID, item index, distance, center, camera rotation, the BehaviourOperation on the same
 * GameObject, and a settable invite type. Registration is tried in Awake and retried in every
 * Update until CSceneBehaviour.Current is non-null. The m_IsRegister flag limits this to one
 * successful registration.
 */
using UnityEngine;

//通过组播获取的，可显示的游乐设施，
//包含slot 槽是否可坐的判断
//包含表演可交互的物体

using PrideLor.Client.Common;

public class SceneItem : MonoBehaviour
    ,ISceneItem
{
    [SerializeField]
    AmusementDevice m_DeviceID;
    [SerializeField]
    int m_ItemIndex;
    [SerializeField]
    bool m_NeedSync;
    [SerializeField]
    float m_Distance;
    [SerializeField]
    Transform m_Center;
    [SerializeField]
    Vector3 m_CameraRotate = Vector3.zero;


    BehaviourOperation m_Behaviour;  // 设施的行为控制
    bool m_IsRegister = false;

    byte m_InviteType = 0;// 组队聊天设置

    public byte DeviceID
    {
        get{return (byte)m_DeviceID;}
    }

    public int ItemIndex
    {
        get{return m_ItemIndex;}
    }

    public Transform Center
    {
        get 
        {
            // Falls back to this object's own transform when no center is assigned and caches it
            // in m_Center, so later reads return the cached transform.
            if (null == m_Center)
            {
                m_Center = this.gameObject.transform ;
            }
            return m_Center;
        }
    }
    public float Distance
    {
        get{return m_Distance;}
    }
     public Vector3 CameraRotate
    {
        get{return m_CameraRotate;}
    }

    //游乐设施的自身行为：比如过山车的滑行方式
    public IBehaviourOperation SceneBehaviour
    {
        get{return m_Behaviour;}
    }

    public byte InviteType
    {
        get{return m_InviteType;}
        set{m_InviteType = value;}
    }

    public Transform Trans
    {
        get{return this.transform;}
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
            CSceneBehaviour.Current.RegisterSceneItem(this);
            m_IsRegister = true;
        }
        // Runs whether or not registration succeeded; SceneBehaviour is null when no
        // BehaviourOperation is on this GameObject.
        m_Behaviour = this.gameObject.GetComponent<BehaviourOperation>();
	}
	
	void Update () 
    {
        if (!m_IsRegister)
        {
            if (null != CSceneBehaviour.Current)
            {
                CSceneBehaviour.Current.RegisterSceneItem(this);
                m_IsRegister = true;
            }
        }
    }

}
