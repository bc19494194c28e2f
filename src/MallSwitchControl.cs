/*
 * Manages the tab bar that switches between mall windows. InitMallSwitch must run first: it stores
 * the hosting window and its UIFlag, checks the tab whose flag matches and shows the mall name. A
 * click on another mall's tab stores the target in m_NextFlag and sends the menu event to the
 * PlayMaker FSM. From the main mall it then broadcasts MallSwitch_CloseMainMall and leaves the
 * opening to a later OpenNextMall call; from any other mall it opens the target at once. Each
 * target opens through UIMgr.ShowUISync with the host window's previous window id and the current
 * flag.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.SystemSetting;

using Object = UnityEngine.Object;
using PrideLor.Client.Logic.Tips;

/// <summary>
/// 商城切换按钮
/// </summary>
public class MallSwitchControl : MonoBehaviour 
{
    [SerializeField]
    private UILabel m_MallName;
    [SerializeField]
    private UISprite m_LoadingSprite;
    [SerializeField]
    PlayMakerFSM m_BtnMenuFSM;
    [SerializeField]
    private GameObject m_Blocking;

    [SerializeField]
    private MallTypeBtn[] m_ChkArray;


    UIFlag m_UIFlag;
    UIWnd mUIWnd;


    /// <summary>
    /// Target mall chosen by the last tab click; read by OpenNextMall, which may run later than the
    /// click.
    /// </summary>
    private UIFlag m_NextFlag;

    // 动画事件名称，点击打开关闭  
    private string m_ClickMenuEvents = "OnClickBtn";


    //---------------------初始化--------------------
    public void InitMallSwitch(UIWnd wnd)
    {
        // Must run before any tab click, since OpenNextMall reads mUIWnd.PreWndID.
        mUIWnd = wnd;
        m_UIFlag = wnd.UIID;
        MallSwitchControl.MallTypeBtn btnChk = null;
        for (int i = 0; i < m_ChkArray.Length; i++)
        {
            btnChk = m_ChkArray[i];
            if (btnChk != null)
            {
                // Only tabs whose flag equals the window's flag end up checked; null entries in
                // the array are skipped.
                btnChk.SetChkState(btnChk.Flag == m_UIFlag);
            }
        }
        SetMallName();
    }

    //设置商城名字
    private void SetMallName()
    {
        m_MallName.text = GetMallName();
    }

    //-----------------------切换---------------------
    #region switch

    //加载动画
    public void LoadingAni(bool isLoading)
    {
        // The blocking object is toggled together with the loading sprite.
        m_LoadingSprite.gameObject.SetActive(isLoading);
        m_Blocking.SetActive(isLoading);
    }

    //在新编制的消息中打开
    private void OnClickMainMallBtn()
    {
        SwitchSelectMall(UIFlag.ui_mall);
    }
    private void OnClickSpecialMallBtn()
    {
        // With a New package type the special mall is not opened; a prompt offers to download the
        // full package instead.
        if (CommonValue.s_PackageType == Package_Type.New)
        {
            ShowDownWholeTips();
        }
        else
        {
            SwitchSpecial();
        }
    }
    private void OnClickDanceGroupMallBtn()
    {

        SwitchSelectMall(UIFlag.ui_dancegroupshop);
    }
    private void OnClickLanternMallBtn()
    {

        SwitchSelectMall(UIFlag.ui_lanternshop);
    }
    private void OnClickStarShowMall()
    {
        SwitchSelectMall(UIFlag.ui_starshow_mall);
    }


    //在当前页面，打开对应商城
    public void OpenNextMall()
    {
        // Flags without a case here do nothing; the special mall goes through SwitchToSpecialMall
        // for its extra checks.
        switch (m_NextFlag)
        {
            case UIFlag.ui_mall:
                UIMgr.ShowUISync(UIFlag.ui_mall, mUIWnd.PreWndID, null, m_UIFlag);
                break;
            case UIFlag.ui_specialmall:
                SwitchToSpecialMall();
                break;
            case UIFlag.ui_dancegroupshop:
                UIMgr.ShowUISync(UIFlag.ui_dancegroupshop, mUIWnd.PreWndID, null, m_UIFlag);
                break;
            case UIFlag.ui_lanternshop:
                UIMgr.ShowUISync(UIFlag.ui_lanternshop, mUIWnd.PreWndID, null, m_UIFlag);
                break;
            case UIFlag.ui_starshow_mall:
                UIMgr.ShowUISync(UIFlag.ui_starshow_mall, mUIWnd.PreWndID, null, m_UIFlag);
                break;
            default:
                break;
        }
    }

    private void SwitchSpecial()
    {
        SwitchSelectMall(UIFlag.ui_specialmall);
    }

    private void SwitchSelectMall(UIFlag tempFlag)
    {
        // Clicking the tab of the mall already shown does nothing.
        if (m_UIFlag != tempFlag)
        {
            m_NextFlag = tempFlag;
            OnClickMenuBtn();
            // From the main mall the open is deferred: after the broadcast, the next window waits
            // for a later OpenNextMall call.
            if (m_UIFlag == UIFlag.ui_mall)
            {
                //如果是主商城，则等动脑完毕，在执行下个页面操作
                Messenger.Broadcast("MallSwitch_CloseMainMall");
            }
            else
            {
                OpenNextMall();
            }
        }
    }

    private void SwitchToSelectMall()
    {
        OnClickMenuBtn();
    }

    private void OnClickMenuBtn()
    {
        m_BtnMenuFSM.SendEvent(m_ClickMenuEvents);
    }
    #endregion 

    private void ShowDownWholeTips()
    {
        string content = SystemTips.GetTipsContent("UpdateResource_DownWholeTips"
            ,
            string.Empty,
            CommonValue.PackageSize);
        // The yes choice calls PAutoUpdateLogic.DownloadPackage; no callback is given for the
        // other choice.
        TipsBoxMgr.ShowYesNoTipsBox(content, PAutoUpdateLogic.DownloadPackage, null);
    }


    //获取当前商城名字
    string GetMallName()
    {
        string name = null;
        if (m_UIFlag == UIFlag.ui_mall)
        {
            name = SystemTips.GetTipsContent("Switch_LianwuMall");
        }
        else if (m_UIFlag == UIFlag.ui_specialmall)
        {
            name = SystemTips.GetTipsContent("Switch_SpecialMall");
        }
        else if (m_UIFlag == UIFlag.ui_dancegroupshop)
        {
            name = SystemTips.GetTipsContent("Switch_DanceGroupMall");
        }
        else if (m_UIFlag == UIFlag.ui_lanternshop)
        {
            name = SystemTips.GetTipsContent("Switch_LanternMall");
        }
        else
        {
            // Any flag not matched above, not only the star show mall, gets the star show name.
            name = SystemTips.GetTipsContent("Switch_StarShowMall");
        }
        return name;
    }

    //-------------------------------------特殊商城-------------------------
    void SwitchToSpecialMall()
    {
        // The package type is checked again because OpenNextMall reaches this method without going
        // through the click handler's check.
        if (CommonValue.s_PackageType == Package_Type.New)
        {
            ShowDownWholeTips();
            return;
        }
        // The special mall opens only when its function switch is on; otherwise a not-open tip is
        // shown.
        if (SystemManager.SysMgr.GetFunctionState(FunctionSwitch.SpecialMall))
        {
            //显示特殊商城
            UIMgr.ShowUISync(UIFlag.ui_specialmall, mUIWnd.PreWndID, null, m_UIFlag);
        }
        else
        {
            string content = SystemTips.GetTipsContent("SpecialMall_NotOpen");
            TipsBoxMgr.ShowOKTipsBox(content);
        }
    }


    //-----------------------------------按钮类----------------------
    [System.Serializable]
    public class MallTypeBtn
    {
        /// <summary>
        /// Set in the Inspector: each tab pairs a checkbox with the window flag it selects.
        /// </summary>
        [SerializeField]
        UICheckboxExtern m_Chk;
        [SerializeField]
        UIFlag m_UIFlag;

        public UIFlag Flag
        {
            get { return m_UIFlag; }
        }

        //设置选中状态
        public void SetChkState(bool state)
        {
            if (m_Chk != null)
            {
                // Sets CheckedGradually rather than a direct checked state; a tab without a
                // checkbox is left alone.
                m_Chk.CheckedGradually = state;
            }
        }
    }
}
