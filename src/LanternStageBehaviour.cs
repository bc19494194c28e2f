/*
 * Two components for the lantern festival stage map: LanternBuildingBehaviour only exposes an
 * index set in the inspector, and LanternStageBehaviour draws one stage node. Each frame, a stage
 * sends itself to the RegisterStageItem handler on m_RegisterContral, and the sending stops once
 * SetRegisterState(true) is called. SetStageInfo switches the node between its opened and locked
 * looks and lights stars from a count.
 */
using UnityEngine;
using PrideLor.Client.Data;
using PrideLor.Client.Common;

/// <summary>
/// 元宵节建筑行为
/// </summary>
public class LanternBuildingBehaviour : MonoBehaviour
{
    [SerializeField]
    private byte m_BuildingIndex;
    public byte BuildingIndex { get { return this.m_BuildingIndex; } }
}
/// <summary>
/// 元宵节关卡行为
/// </summary>
public class LanternStageBehaviour : MonoBehaviour
{
    /// <summary>
    /// 注册控件
    /// </summary>
    [SerializeField]
    private GameObject m_RegisterContral;

    /// <summary>
    /// 开启的关卡
    /// </summary>
    [SerializeField]
    private GameObject m_GoActived;

    /// <summary>
    /// 未开启的关卡
    /// </summary>
    [SerializeField]
    private GameObject m_GoNoActive;

    /// <summary>
    /// 关卡数字
    /// </summary>
    [SerializeField]
    private GameObject[] m_GoArrayNumber;

    /// <summary>
    /// 开启的明星
    /// </summary>
    [SerializeField]
    private GameObject[] m_GoArrayStart;

    /// <summary>
    /// 未开启明星
    /// </summary>
    [SerializeField]
    private GameObject[] m_GoArrayStartBack;

    /// <summary>
    /// 相机朝向焦点
    /// </summary>
    [SerializeField]
    private Transform m_TransCenter;

    /// <summary>
    /// 是否注册
    /// </summary>
    private bool m_bRegister;

    /// <summary>
    /// 章节
    /// </summary>
    public byte m_nZone;

    /// <summary>
    /// 关卡
    /// </summary>
    public byte m_nStage;

    /// <summary>
    /// 是否激活
    /// </summary>
    public bool m_bIsActived;

    /// <summary>
    /// 故事节点
    /// </summary>
    public bool m_bHasStory;

    /// <summary>
    /// 射击相机朝向
    /// </summary>
    public Transform TransCenter
    {
        get
        {
            return this.m_TransCenter;
        }
    }

    /// <summary>
    /// Retries every frame. DontRequireReceiver stops a missing handler from raising an error, and
    /// the retries end only when SetRegisterState receives true.
    /// </summary>
    void Update()
    {
        if (!this.m_bRegister)
        {
            // 注册控件
            this.m_RegisterContral.SendMessage("RegisterStageItem", this, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void SetRegisterState(bool success)
    {
        m_bRegister = success;
    }

    /// <summary>
    /// starCount splits each star array: indexes below it show the lit star and hide its back, and
    /// the rest show the back and hide the lit star.
    /// </summary>
    public void SetStageInfo(bool isActived, byte starCount, bool hasStory)
    {
        m_bIsActived = isActived;
        m_bHasStory = hasStory;
        if(isActived)
        {
            // 激活对象
            m_GoActived.SetActive(true);
            m_GoNoActive.SetActive(false);

            // 显示数字
            for (int i = 0; i < m_GoArrayNumber.Length; i++)
            {
                m_GoArrayNumber[i].SetActive(true);
            }

            // 设置成功颜色
            for (int i = 0; i < m_GoArrayStart.Length && i < starCount; i++)
            {
                m_GoArrayStart[i].SetActive(true);
            }
            for (int i = 0; i < m_GoArrayStartBack.Length && i < starCount; i++)
            {
                m_GoArrayStartBack[i].SetActive(false);
            }

            // 设置失败颜色
            for (int i = starCount; i < m_GoArrayStart.Length; i++)
            {
                m_GoArrayStart[i].SetActive(false);
            }
            for (int i = starCount; i < m_GoArrayStartBack.Length; i++)
            {
                m_GoArrayStartBack[i].SetActive(true);
            }
        }
        else
        {
            // A locked stage hides the number and both star arrays, lit and back, so no star slot
            // is shown.
            m_GoActived.SetActive(false);
            m_GoNoActive.SetActive(true);

            // 隐藏数字
            for (int i = 0; i < m_GoArrayNumber.Length; i++)
            {
                m_GoArrayNumber[i].SetActive(false);
            }

            // 失败颜色
            for (int i = 0; i < m_GoArrayStart.Length; i++)
            {
                m_GoArrayStart[i].SetActive(false);
            }
            for (int i = 0; i < m_GoArrayStartBack.Length; i++)
            {
                m_GoArrayStartBack[i].SetActive(false);
            }
        }        
    }
}
