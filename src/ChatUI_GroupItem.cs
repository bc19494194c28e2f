/*
 * Displays one emoticon group as an icon in the group strip. A check mark shows when the emoticon
 * controller reports this group as chosen, and clicks are forwarded to that controller so it can
 * jump to the group's page.
 */
using UnityEngine;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Chat;

public class ChatUI_GroupItem : OverlappedItemBase
{
    [SerializeField]
    private UISprite m_SprIcon;

    [SerializeField]
    private GameObject m_GoCheck;

    /// <summary>
    /// 拖动，点击通知代理
    /// </summary>
    [SerializeField]
    private UIOverlappedContents m_OverlappedContent;

    /// <summary>
    /// 表情组数据
    /// </summary>
    private CChatEmoticonGroupInfo m_Info;
    /// <summary>
    /// 表情界面控制器
    /// </summary>
    private ChatUI_MotionCtrl m_Ctrl;

    public override void InitItem(object data)
    {
        m_Info = data as CChatEmoticonGroupInfo;
        RefreshItem();
    }

    public override void RefreshItem()
    {
        // -1 stands for "no data", so an item without group info shows the check only if the
        // chosen group is also -1.
        short groupId = -1;
        if (m_Info != null)
        {
            groupId = m_Info.Key;
            if (m_SprIcon != null)
            {
                m_SprIcon.spriteName = m_Info.Thumb;
                m_SprIcon.gameObject.transform.localScale = GlobalFunc.SpriteScale(m_SprIcon.atlas, m_SprIcon.spriteName);
            }
        }
        // The controller arrives through SetOverlappedItemCtrl. Until then the check mark is left
        // untouched.
        if (m_GoCheck != null && m_Ctrl != null)
        {
            m_GoCheck.SetActive(m_Ctrl.IsCheckedGroup(groupId));
        }
    }

    public override void DestroyItem()
    {
    }

    #region ButtonEvent
    private void OnClick()
    {
        if (m_Ctrl != null && m_Info != null)
        {
            m_Ctrl.OnChooseGroup(m_Info.Key);
        }
    }
    #endregion

    public override void SetOverlappedItemCtrl(object ctrl, UISimpleGrid grid)
    {
        m_Ctrl = ctrl as ChatUI_MotionCtrl;
    }
    public override void SetOverlappedContent(UIOverlappedGrid grid)
    {
        base.SetOverlappedContent(grid);
        if (m_OverlappedContent != null)
        {
            m_OverlappedContent.Grid = grid;
        }
    }
}
