/*
 * One cell in the equip list, showing a medal's icon, name and type title, or an empty slot when
 * given null. Shown medals get a coloured background, and in selection mode hook overlays appear.
 * Clicks go to the MedalUI_MedalEquip found in its parents, which toggles the medal in the
 * selection. An empty slot forces the shown, hook icon and hook mode states off.
 */
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Logic.Medal;

public class MedalUI_MedalEquipItem : DragpanelItem
{
    [SerializeField]
    private MedalGlodIcon m_medalIcon;
    [SerializeField]
    private GameObject m_objHookGroup;
    [SerializeField]
    private GameObject m_objHookPic;
    [SerializeField]
    private UILabel m_txtName;
    [SerializeField]
    private UILabel m_txtType;
    [SerializeField]
    private UISprite m_picBackGround;
    [SerializeField]
    private UISprite m_VipIconSprite;

    private MedalUI_MedalEquip m_Control;
    private MedalInfo m_curMedalInfo;

    private bool m_IsVipReward;
    /// <summary>
    /// Setting it also shows or hides the VIP icon when one is assigned.
    /// </summary>
    public bool IsVipReward
    {
        set
        {
            m_IsVipReward = value;

            if (m_VipIconSprite != null)
            {
                m_VipIconSprite.gameObject.SetActive(m_IsVipReward);
            }
        }
        get
        {
            return m_IsVipReward;
        }
    }

    void Start()
    {
        GlobalFunc.SetFont(gameObject);
        // The controller is looked up once here; OnBtnClick logs instead of forwarding if none was
        // found.
        m_Control = NGUITools.FindInParents<MedalUI_MedalEquip>(gameObject);
    }
    /// <summary>
    /// 初始化装配信息
    /// </summary>
    /// <param name="medalInfo"></param>
    public void InitEquipItem(MedalInfo medalInfo)
    {
        m_curMedalInfo = medalInfo;
        // The icon is given the info even when it is null; only the name is cleared here.
        m_medalIcon.InitIcon(medalInfo);
        if (null != medalInfo)
        {
            m_txtName.text = medalInfo.m_strName;
        }
        else
        {
            m_txtName.text = string.Empty;
        }
    }
    /// <summary>
    /// 设置区域显示
    /// </summary>
    /// <param name="nType"></param>
    public void SetEquipTitle(byte nType)
    {
        if (null != m_txtType)
        {
            // The tip key is built from the type number; type 2 reads the key "Medal_Kind2".
            m_txtType.text = SystemTips.GetTipsContent("Medal_Kind"+ nType);
        }
    }
    /// <summary>
    /// 设置该勋章是否装配
    /// </summary>
    /// <param name="isEnable"></param>
    public void SetCurMedalOnShow(bool isEnable)
    {
        if(null == m_curMedalInfo)
        {
            isEnable = false;
        }
        if (null != m_picBackGround)
        {
            if (isEnable)
            {
                // Shown medals get RGB 87, 0, 253 out of 255; others return to white, and both
                // keep the current alpha.
                m_picBackGround.color=new Color(87f / 255f,0f,253f / 255f,m_picBackGround.color.a);
            }
            else
            {
                m_picBackGround.color = new Color(1f, 1f, 1f, m_picBackGround.color.a);
            }
        }
    }

    /// <summary>
    /// 装配模式下是否提示可勾选
    /// </summary>
    /// <param name="isEnable"></param>
    public void EnableHookIcon(bool isEnable)
    {
        if (null == m_curMedalInfo)
        {
            isEnable = false;
        }
        if (null != m_objHookPic)
        {
            m_objHookPic.SetActive(isEnable);
        }
    }

    /// <summary>
    /// 装配模式中，该按钮悬浮层是否起作用
    /// </summary>
    /// <param name="isEnable"></param>
    public void EnableHookModel(bool isEnable)
    {
        if (null == m_curMedalInfo)
        {
            isEnable = false;
        }
        if (null != m_objHookGroup)
        {
            m_objHookGroup.SetActive(isEnable);
        }
    }
    /// <summary>
    /// 按钮的点击响应
    /// </summary>
    public void OnBtnClick()
    {
        if (null == m_curMedalInfo)
        {
            Debug.LogError("Medal_UseMedalItem OnBtnClick,m_curMedalInfo can not be null");
            return;
        }
        if (null != m_Control)
        {
            // Only the ID goes to the controller, which decides whether to add or remove it.
            m_Control.ClickMedalItemHookBtn(m_curMedalInfo.m_nID);
        }
        else
        {
            Debug.LogError("Medal_UseMedalItem OnBtnClick,m_Control can not be null");
        }
    }
    /// <summary>
    /// 回收资源
    /// </summary>
    public void FreeResources()
    {
        m_medalIcon.FreeResources();
    }
}
