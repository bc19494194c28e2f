/*
 * Fills the dance group upgrade panel from MyDanceGroupData.m_MyGroupInfo and lets the player
 * start the upgrade. InitUpgrade sets the tip text and resource icons, then shows each of the
 * three resources as current/max. A resource below its max is tinted red, and any such shortfall
 * disables the upgrade button. The values are read fresh on each call, so InitUpgrade has to run
 * again whenever the group data changes. Clicking upgrade forwards the request to m_Control and
 * hides the panel; closing only hides it.
 */
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.DanceGroup;
using UnityEngine;

public class MyDanceGroupUI_Upgrade : MonoBehaviour
{
    // 资源信息
    [SerializeField]
    private UILabel m_Tips;         // 升级提示
    [SerializeField]
    private UILabel m_ResACount;    // 资源A所有数量
    [SerializeField]
    private UILabel m_ResBCount;    // 资源B所有数量
    [SerializeField]
    private UILabel m_ResCCount;    // 资源C所有数量
    [SerializeField]
    private UIImageButton m_UpgradeBtn;  // 升级按钮
    [SerializeField]
    private GlobUI_GoodsItem m_ResAIcon; // 资源A图标
    [SerializeField]
    private GlobUI_GoodsItem m_ResBIcon; // 资源B图标
    [SerializeField]
    private GlobUI_GoodsItem m_ResCIcon; // 资源C图标
    [SerializeField]
    private UILabel m_ExtraA;            // 额外获得A资源标签
    [SerializeField]
    private UILabel m_ExtraB;            // 额外获得B资源标签
    [SerializeField]
    private UILabel m_ExtraC;            // 额外获得C资源标签

    /// <summary>
    /// UI控制
    /// </summary>
    [SerializeField] 
    private MyDanceGroupUI_Control m_Control;

    /// <summary>
    /// The tip's second argument is the next level, so a group at level 3 shows "4". The first
    /// argument is left empty.
    /// </summary>
    public void InitUpgrade()
    {
        // 升级提示
        m_Tips.text = SystemTips.GetTipsContent("DanceGroup_UpgradeTips", 
                                                    new string[] { string.Empty, 
                                                        (MyDanceGroupData.m_MyGroupInfo.m_nLevel + 1).ToString() }
                                                        );
        SetResIcon();
        bool bNeedRes = false;
        // 资源
        uint nMaxA = MyDanceGroupData.m_MyGroupInfo.m_nResAMax;
        uint nMaxB = MyDanceGroupData.m_MyGroupInfo.m_nResBMax;
        uint nMaxC = MyDanceGroupData.m_MyGroupInfo.m_nResCMax;
        // Below max, the count is wrapped in NGUI colour markup, so 40 of 100 shows
        // "[FF0000]40[-]/100" in red and marks the upgrade as blocked. A count equal to or above
        // max is shown plain.
        if (MyDanceGroupData.m_MyGroupInfo.m_nResA < nMaxA)
        {
            m_ResACount.text = "[FF0000]" +
                MyDanceGroupData.m_MyGroupInfo.m_nResA.ToString() +
                "[-]/" +
                nMaxA.ToString();
            bNeedRes = true;
        }
        else
        {
            m_ResACount.text = MyDanceGroupData.m_MyGroupInfo.m_nResA.ToString() +
                "/" +
                nMaxA.ToString();
        }
        if (MyDanceGroupData.m_MyGroupInfo.m_nResB < nMaxB)
        {
            m_ResBCount.text = "[FF0000]" +
                MyDanceGroupData.m_MyGroupInfo.m_nResB.ToString() +
                "[-]/" +
                nMaxB.ToString();
            bNeedRes = true;
        }
        else
        {
            m_ResBCount.text = MyDanceGroupData.m_MyGroupInfo.m_nResB.ToString() +
                "/" +
                nMaxB.ToString();
        }
        if (MyDanceGroupData.m_MyGroupInfo.m_nResC < nMaxC)
        {
            m_ResCCount.text = "[FF0000]" +
                MyDanceGroupData.m_MyGroupInfo.m_nResC.ToString() +
                "[-]/" +
                nMaxC.ToString();
            bNeedRes = true;
        }
        else
        {
            m_ResCCount.text = MyDanceGroupData.m_MyGroupInfo.m_nResC.ToString() +
                "/" +
                nMaxC.ToString();
        }
        // The button is enabled only when none of the three counts is below its max.
        if (bNeedRes)
        {
            m_UpgradeBtn.isEnabled = false;
        }
        else
        {
            m_UpgradeBtn.isEnabled = true;
        }
    }

    // 设置资源图标
    private void SetResIcon()
    {
        // Each icon gets a fixed item id with two zero arguments. The extra-gain labels are hidden
        // on every refresh.
        m_ResAIcon.InitGlobItem(31012, 0, 0);
        m_ResBIcon.InitGlobItem(31013, 0, 0);
        m_ResCIcon.InitGlobItem(31014, 0, 0);
        m_ExtraA.gameObject.SetActive(false);
        m_ExtraB.gameObject.SetActive(false);
        m_ExtraC.gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击升级按钮
    /// </summary>
    private void OnClickUpgradeBtn()
    {
        // The upgrade request is sent before the panel hides itself.
        m_Control.RequestUpgradeGroup();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    private void OnClickCloseBtn()
    {
        gameObject.SetActive(false);
    }
}
