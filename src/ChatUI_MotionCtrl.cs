/*
 * Coordinates the emoticon panel's two grids: the group strip and the paged emoticon grid.
 * ShowEmoticon fills both grids from ChatDataMgr. Clicking a group asks the emoticon grid for that
 * group's page, and page changes reported through OnUpdatePage set the chosen group so group items
 * can show their check marks via IsCheckedGroup. Clicking an emoticon passes its code on to the
 * chat controller.
 */
using UnityEngine;
using static PrideLor.Client.Data.StaticData;

/// <summary>
/// 聊天界面的表情控制器 包含表情组和表情
/// </summary>
public class ChatUI_MotionCtrl : MonoBehaviour, IUpdatePageHandler
{
    /// <summary>
    /// 控制器
    /// </summary>
    [SerializeField]
    private ChatUI_Ctrl chatUI_Ctrl;
    /// <summary>
    /// 表情组
    /// </summary>
    [SerializeField]
    private OverlappedGrid m_GroupGrid;
    /// <summary>
    /// 表情列表
    /// </summary>
    [SerializeField]
    private OverlappedGrid m_MotionGrid;

    /// <summary>
    /// 当前选择的表情组
    /// </summary>
    private short m_ChoosedGroup;

    #region IUpdatePageHandler
    /// <summary>
    /// 当表情页切换时
    /// </summary>
    /// <param name="curPage"></param>
    /// <param name="totalPage"></param>
    public void OnUpdatePage(int curPage, int totalPage)
    {
        if (m_GroupGrid != null)
        {
            // The chosen group is derived from the page, so swiping across a group boundary also
            // moves the check mark.
            m_ChoosedGroup = ChatDataMgr.GetGroupIdByPage(curPage);
            m_GroupGrid.RefreshState();
        }
    }
    #endregion

    /// <summary>
    /// 返回表情组是否选中
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool IsCheckedGroup(short id)
    {
        return m_ChoosedGroup == id;
    }

    /// <summary>
    /// 选择表情
    /// </summary>
    /// <param name="id">表情Code</param>
    public void OnChooseMotion(short id)
    {
        if (chatUI_Ctrl != null)
        {
            chatUI_Ctrl.SetEmotionCode(id);
        }
        else
        {
            Debug.LogError("ChatUI_MotionCtrl.OnChooseMotion chatUI_Ctrl can not be null");
        }
    }
    /// <summary>
    /// 选择表情组
    /// </summary>
    /// <param name="id">表情组ID</param>
    public void OnChooseGroup(short id)
    {
        if (m_MotionGrid != null)
        {
            // This does not set m_ChoosedGroup itself; that changes in OnUpdatePage when the page
            // update is reported. RefreshState here redraws the checks.
            m_MotionGrid.ShowPage(ChatDataMgr.GetPageByGroupId(id));
            if (m_GroupGrid != null)
            {
                m_GroupGrid.RefreshState();
            }
        }
        else
        {
            Debug.LogError("ChatUI_MotionCtrl.OnChooseGroup m_MotionGrid can not be null");
        }
    }

    /// <summary>
    /// 显示隐藏表情
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowEmoticon(bool isShow)
    {
        gameObject.SetActive(isShow);
        if (isShow)
        {
            if (m_MotionGrid != null)
            {
                // The emoticon grid gets this controller both as item controller and as third
                // argument, while the group grid gets null there.
                m_MotionGrid.RefreshGrid(ChatDataMgr.AllEmoticonList, this, this);
            }
            if (m_GroupGrid != null)
            {
                m_GroupGrid.RefreshGrid(ChatDataMgr.AllGroupList, this, null);
            }
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    #region ButtonEvent
    /// <summary>
    /// 空白处关闭界面
    /// </summary>
    private void OnBlockClickEvent()
    {
        Hide();
    }
    #endregion
}
