/*
 * Shows one friend as a list row with a single action button whose meaning depends on the
 * control's VitFriendType. InitFriendItem looks the friend up by id, fills the label, and decides
 * whether the button or the already-sent label is visible. OnClickBtn later hands the stored id to
 * the control's accept or send handler. InitFriendItem must succeed first, since OnClickBtn relies
 * on the control and id that it stores.
 */
using System.Collections.Generic;
using UnityEngine;

using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Lantern;

/// <summary>
/// 水晶塔好友Item
/// </summary>
public class LanternVit_FriendItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_LblInfo;

    [SerializeField]
    private UIButton m_BtnGift;

    [SerializeField]
    private UILabel m_LblHaveSend;

    private LanternVitControl m_Control;

    private uint m_UserId;

    /// <summary>
    /// 初始化好友Item
    /// </summary>
    /// <param name="uid"></param>
    /// <param name="control"></param>
    public void InitFriendItem(uint uid, LanternVitControl control)
    {
        PrideLor.Client.Network.Lantern.LanternVitFriendInfo info = PrideLor.Client.Logic.Lantern.LanternData.GetFriendInfoById(uid);

        // If the friend info or the control is missing, nothing is stored or redrawn, so the item
        // keeps its earlier id, control and text.
        if (info != null && control != null)
        {
            this.m_Control = control;
            this.m_UserId = uid;

            string strInfo = null;
            bool isEnable = false;
            string userName = info.m_UserName;
            // In accept mode the button is always offered, and the label is a tip formatted with
            // the name and the per-claim amount. In send mode the label is just the name, and the
            // button shows only while m_nGiveVitNum is 0; for example, 2 hides it and shows the
            // sent label. Any other type leaves the label null and shows the sent label.
            switch (control.VitFriendType)
            {
                case ELanternVitType.LANTERN_VIT_ACCEPT:
                    strInfo = PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("LanternVit_AcceptContent", string.Empty, userName,
                        PrideLor.Client.Logic.Lantern.LanternData.m_nOnceGetVitNum.ToString());
                    isEnable = true;
                    break;
                case ELanternVitType.LANTERN_VIT_SEND:
                    strInfo = userName;
                    isEnable = (info.m_nGiveVitNum == 0);
                    break;

                default:
                    break;
            }
            m_LblInfo.text = strInfo;

            this.m_BtnGift.gameObject.SetActive(isEnable);
            this.m_LblHaveSend.gameObject.SetActive(!isEnable);
        }
        else
        {
            Debug.LogError("LanternGift_FriendItem,InitFriendItem,userInfo or control can not be null");
        }
    }


    /// <summary>
    /// 按钮点击事件
    /// </summary>
    private void OnClickBtn()
    {

        if (this.m_Control != null)
        {
            // A zero id means no successful InitFriendItem stored one, so no request is sent.
            if (this.m_UserId > 0)
            {
                // The control's handlers take a list, so the single id is wrapped in one.
                List<uint> id = new List<uint>();
                id.Add(this.m_UserId);
                switch (this.m_Control.VitFriendType)
                {
                    case ELanternVitType.LANTERN_VIT_ACCEPT:
                        this.m_Control.OnAcceptVit(id);
                        break;
                    case ELanternVitType.LANTERN_VIT_SEND:
                        //向好友赠送生命力
                        this.m_Control.OnSendVit(id);
                        break;

                    default:
                        break;
                }
            }
            else
            {
                Debug.LogError("LanternGift_FriendItem,AcceptCrystal,m_UserId can not be 0");
            }
        }
        else
        {
            Debug.LogError("LanternGift_FriendItem,OnClickBtn,m_Control can not be null");
        }
    }

}
