/*
 * Drives the chat skin picker for one channel. ShowSkin opens the panel, records the channel,
 * preselects its current skin and fills the grid with that channel's skins, passing itself in as
 * the items' controller. Items call OnChooseSkin and query IsChoose and IsCur to draw their state.
 * Confirming sends a change request, and the server's reply either closes the panel or shows an
 * error tip.
 */
using UnityEngine;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Data.Chat;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Chat;
using PrideLor.Client.Logic.Tips;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data;

public class ChatUI_SkinCtrl : NetMonoBehaviour {
    #region Fields
    [SerializeField] OverlappedGrid m_OverlappedGrid;

    private short m_ChoosedId; // 选中的皮肤id
    private ChatChannel m_CurChannel; // 当前打开频道
    #endregion

    public void Start() {
        // Registered once in Start; the server's replies arrive through OnChangeChatSkin.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeChatSkin, OnChangeChatSkin);   
    }

    #region API
    /// <summary>
    /// 选中
    /// </summary>
    public bool IsChoose(short id) {
        return m_ChoosedId == id;
    }

    /// <summary>
    /// 当前皮肤
    /// </summary>
    public bool IsCur(short id) {
        return ChatData.IsCurSkin(m_CurChannel, id);
    }

    /// <summary>
    /// 响应皮肤切换
    /// </summary>
    public void OnChooseSkin(short id) {
        // The grid refreshes only on a real change, so clicking the already chosen skin again
        // redraws nothing.
        if (m_ChoosedId != id) {
            m_ChoosedId = id;
            if (m_OverlappedGrid != null)
                m_OverlappedGrid.RefreshState();
        }
    }

    /// <summary>
    /// 显示聊天皮肤面板
    /// </summary>
    public void ShowSkin(ChatChannel curChannel) {
        gameObject.SetActive(true);
        // The channel and the choice are set before the grid refresh because items read both
        // through IsCur and IsChoose while they draw.
        m_CurChannel = curChannel;
        m_ChoosedId = ChatData.GetCurSkin(curChannel);
        if (m_OverlappedGrid != null)
            m_OverlappedGrid.RefreshGrid<CChatSkinInfo>(StaticData.ChatDataMgr.GetSkinListByChannel(curChannel), this, null);
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void HideObject() {
        gameObject.SetActive(false);
    }
    #endregion

    #region UI响应函数
    /// <summary>
    /// 响应关闭皮肤面板
    /// </summary>
    private void OnClickCloseSkin() {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 响应确认
    /// </summary>
    private void OnClickConfirm() {
        // A choice that does not belong to the current channel shows an error; choosing the skin
        // already in use sends nothing and leaves the panel open.
        if (StaticData.ChatDataMgr.GetSkinChannel(m_ChoosedId) == m_CurChannel) {
            if (m_ChoosedId != ChatData.GetCurSkin(m_CurChannel)) {
                ChatMsgSender.SendChangeChatSkinMsg(m_CurChannel, m_ChoosedId);
            }
        }
        else {
            TipsBoxMgr.ShowOKTipsBox(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Chat_Skin_Error_InvalidParam"));
        }
    }
    #endregion

    #region 网络回调函数
    private void OnChangeChatSkin(GameMsgBase Msg) {
        GameMsg_S2C_ChangeChatSkin Revc = Msg as GameMsg_S2C_ChangeChatSkin;
        if (Revc != null) {
            if (Revc.m_nRes == 0) {
                gameObject.SetActive(false);
            }
            else {
                // A nonzero result selects its tip by number; for example, a result of 3 reads the
                // tip "Chat_Skin_Error_3".
                TipsBoxMgr.ShowOKTipsBox(PrideLor.Client.Data.Tips.SystemTips.GetTipsContent("Chat_Skin_Error_" + Revc.m_nRes));
            }            
        }
    }
    #endregion
}
