/*
 * Fills one row of the lantern invite list from a FriendInfo and reports the player's pick back to
 * the shared LanternPropUI_Control. SetFriendInfo resets the row's checkbox, shows the sex icon,
 * name, VIP name colour, level and room state, and shows a couple marker. It also keeps the role
 * id and control so that OnChooseFriend can later pass the row's checked state to the control as a
 * choose or unchoose of that id.
 */
using UnityEngine;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Common;

public class LanternProp_FriendItem : DragpanelItem {

    [SerializeField]
    UICheckbox m_CheckBox;

    [SerializeField]
    UISprite m_BoyIcon;
    [SerializeField]
    UISprite m_GirlIcon;
    [SerializeField]
    UISprite m_SprCoupleIcon;

    [SerializeField]
    UILabel m_FriendLev;
    [SerializeField]
    UILabel m_FriendName;
    [SerializeField]
    UILabel m_FriendState;

    private uint m_FriendID;
    private LanternPropUI_Control m_Control;

    public void SetFriendInfo(FriendInfo info, LanternPropUI_Control control, bool isCoupleNotFriend) {
        if (info == null) {
            Debug.Log("Set Friend Info Error: info is null");
            return;
        }

        m_Control = control;

        // Rows are reused, so an old check is cleared first. The radio root is detached during
        // that reset and then set to the control's transform, which groups every row under the
        // same control as one radio set.
        m_CheckBox.radioButtonRoot = null;
        if (m_CheckBox.isChecked)
            m_CheckBox.isChecked = false;
        m_CheckBox.radioButtonRoot = control.transform;

        // Only Sex_Type.Male shows the boy icon. Any other value shows the girl icon.
        bool isBoy = info.m_nSex == (byte)Sex_Type.Male ? true : false;
        m_BoyIcon.gameObject.SetActive(isBoy);
        m_GirlIcon.gameObject.SetActive(!isBoy);
        
        m_FriendID = info.m_nRoleID;

        m_FriendName.text = info.m_strRoleName;
        SetVIPColor(info.m_bIsVIP, info.m_nVIPLevel);

        // A couple who is not a friend has no real level, so the tip text replaces both the level
        // and the state. For example, level 12 shows "Lv 12", but in that case the label shows "Lv
        // " followed by the tip.
        string lev = info.m_nLev.ToString();
        if (isCoupleNotFriend) {
            lev = SystemTips.GetTipsContent("Lantern_CoupleNotFriend");
            m_FriendState.text = lev;
        } else {
            SetState(info.m_State);
        }
        m_FriendLev.text = "Lv " + lev;

        SetCoupleIcon(info.m_nRoleID);
    }

    /// <summary>
    /// The level passed on is zero unless the VIP flag is set and the level is above zero. Opaque
    /// black is passed as the colour argument.
    /// </summary>
    private void SetVIPColor(bool bIsVIP, ushort nVIPLevel) {
        ushort level = 0;
        if (bIsVIP && nVIPLevel > 0)
            level = nVIPLevel;

        m_FriendName.color = VIPData.GetVIPNameColor(level, (Color)new Color32(0, 0, 0, 255));
    }

    /// <summary>
    /// Any state not listed in the switch leaves the label empty.
    /// </summary>
    private void SetState(byte roleState) {
        string str = string.Empty;
        switch ((FriendRoomState)roleState) {
            case FriendRoomState.FriendRoomState_Free:
                str = SystemTips.GetTipsContent("All_Free");
                break;
            case FriendRoomState.FriendRoomState_Waiting:
                str = SystemTips.GetTipsContent("All_Waiting");
                break;
            case FriendRoomState.FriendRoomState_Watching:
                str = SystemTips.GetTipsContent("All_Watching");
                break;
            case FriendRoomState.FriendRoomState_Dancing:
                str = SystemTips.GetTipsContent("All_Gaming");
                break;
        }
        m_FriendState.text = str;
    }

    /// <summary>
    /// The marker shows only when uid equals the player's own couple role id. With no couple info
    /// it is hidden.
    /// </summary>
    private void SetCoupleIcon(uint uid) {
        bool hasCouple = false;
        var couple = CoupleData.m_MyCoupleInfo;
        if (couple != null) {
            hasCouple = couple.m_CoupleRoleId == uid;
        }
        m_SprCoupleIcon.gameObject.SetActive(hasCouple);
    }

    private void OnChooseFriend(bool choosed) {
        if (choosed) {
            m_Control.ChooseFriend(m_FriendID);
        } else {
            m_Control.UnChooseFriend(m_FriendID);
        }
    }
}
