/*
 * Sets the visibility of two world-screen buttons and turns button clicks into platform event
 * messages. InitData decides the bind button from the platform type and the stored bind state, and
 * hides the service button when the iOS switch is on. Each click handler sends one PEventMessage
 * value through PCommonLogic.SendPlatformMessage and does nothing else.
 */
using UnityEngine;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;

/// <summary>
/// worldUI数据和表现交互的中转器
/// </summary>
public class WorldUI_Control_TW : MonoBehaviour
{
    /// <summary>
    /// Assigned in the Inspector; InitData dereferences both without a null check.
    /// </summary>
    [SerializeField] private UIImageButton m_UserBindBtn;
    [SerializeField] private UIImageButton m_BtnServiceCenter;
    
    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitData()
    {
        // 只有国际版才会在代码中做显示设置（美服和清韩的显隐策略在策划excel中体现）
        bool allowShow = (PCommonLogic.PlatformID == Platform_Type.KOREA);

        //----------------------------------
        // 台服绑定按钮的设置（台服zone2的Button位置上显示）
        this.m_UserBindBtn.gameObject.SetActive(allowShow && ThirdPlatformFlag.s_strTWUserBindState.Equals(CommonDef.TAIWAN_USER_BIND_STATE_NO));
        //----------------------------------
        // ios屏蔽客服按钮
        if (PrideLor.Client.Network.SystemSetting.SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos))
        {
            // The button is only ever hidden here; when the switch is off its active state is left
            // as it was.
            this.m_BtnServiceCenter.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 邀请好友：来自mobilemsg文件WorldMsgInfo.cs中的OnNewFriendShow函数
    /// </summary>
    private void OnClick_InviteFriend()
    { 
        // Like the other handlers below, no UI state changes locally; the platform side handles
        // the message.
        PCommonLogic.SendPlatformMessage(PEventMessage.InviteFriend);
    }

    /// <summary>
    /// 台服绑定：来自mobilemsg文件WorldMsgInfo.cs中的BindingTW函数
    /// </summary>
    private void OnClick_UserBind()
    {
        PCommonLogic.SendPlatformMessage(PEventMessage.BindAccount);
    }

    /// <summary>
    /// 客服中心：来自mobilemsg文件WorldMsgInfo.cs中的BindingTW函数
    /// </summary> 
    private void OnClick_ServiceCenter()
    { 
        PCommonLogic.SendPlatformMessage(PEventMessage.ContactUs);
    }

    /// <summary>
    /// 实名验证：来自mobilemsg文件WorldMsgInfo.cs中的Authentication函数
    /// </summary>
    private void OnClick_NewMatch()
    { 
        PCommonLogic.SendPlatformMessage(PEventMessage.Match);
    }

    /// <summary>
    /// 活动公告：来自mobilemsg文件WorldMsgInfo.cs中的Notice函数
    /// </summary>
    private void OnClick_Note()
    { 
        PCommonLogic.SendPlatformMessage(PEventMessage.Announcement);
    }
}
