/*
 * Drives the horn-type button in the chat window. The choose button shows only for the world
 * channel and for the big-horn channel message. The current type defaults to 1, or comes from
 * ChatData.m_CurrentChatParam when that holds a non-zero type. Its icon is looked up through
 * EffectInfoMgr. The button opens a panel with the type list, whose items call SetCurrentType.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Network;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;

public class ChatUI_HornTypeCtrl : MonoBehaviour
{
	[SerializeField]
	private UIImageButton m_ChooseHornBtn;
	[SerializeField]
	private UISprite m_HornIcon;
    [SerializeField]
    private ChatUI_HornTypeList m_HornTypeList;
    [SerializeField]
    private GameObject m_PanelObject;

    /// <summary>
    /// Default type 1; Init treats a stored 0 as unset.
    /// </summary>
    byte m_CurrentType = 1;
    public byte CurrentType { get { return m_CurrentType; } }

    /// <summary>
    /// Updates the icon straight away so the button matches the new type.
    /// </summary>
    public void SetCurrentType(byte type) { m_CurrentType = type; InitHornBtn(); }

    public void Init(ChatChannel channel)
    {
        m_PanelObject.gameObject.SetActive(false);
        if (channel == ChatChannel.World)
        {
            SetHornChooseUI(true);
        }
        else
        {
            SetHornChooseUI(false);
        }
        if (ChatData.m_CurrentChatParam != null && ChatData.m_CurrentChatParam.m_HornType != 0)
        {
            m_CurrentType = ChatData.m_CurrentChatParam.m_HornType;
        }
        else
        {
            m_CurrentType = 1;
        }
        InitHornBtn();
    }

    void InitHornBtn()
    {
        // When there is no info for the type, the icon keeps its old sprite. Otherwise the scale
        // is fixed at 39 by 40.
        var info = EffectInfoMgr.GetChatHornInfoByType(m_CurrentType);
        if (info != null)
        {
            m_HornIcon.spriteName = info.m_HornBtnIcon;
            m_HornIcon.transform.localScale = new Vector3(39, 40, 0);
        }
    }

    public void SetHornChooseUI(bool bighorn)
    {
        if (bighorn)
        {
            m_ChooseHornBtn.gameObject.SetActive(true);
        }
        else
        {
            m_ChooseHornBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Of these channel handlers, only the big-horn one shows the choose button.
    /// </summary>
    void OnSendBigHornChannel()
    {
        SetHornChooseUI(true);
    }

    void OnSendSmallHornChannel()
    {
        SetHornChooseUI(false);
    }

    void OnSendCurrentChannel()
    {
        SetHornChooseUI(false);
    }

    void OnSendDanceChannel()
    {
        SetHornChooseUI(false);
    }

    /// <summary>
    /// The list is rebuilt each time the panel opens, so item check states follow the current type.
    /// </summary>
    void OnClickHornTypeBtn()
    {
        m_PanelObject.gameObject.SetActive(true);
        m_HornTypeList.InitTypeList();
    }
    void OnClickCloseHornType()
    {
        m_PanelObject.gameObject.SetActive(false);
    }

    /// <summary>
    /// Confirm only closes the panel; the type was already set when an item was checked.
    /// </summary>
    void OnClickConfirmHornType()
    {
        m_PanelObject.gameObject.SetActive(false);
    }
}
