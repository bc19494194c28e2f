/*
 * Sets the label text and clickability of the newcomer quest action button from a quest state and
 * whether the quest is in time.
 */
using UnityEngine;
using PrideLor.Client.Data.Quest;
using PrideLor.Client.Network.Quest;
using PrideLor.Client.Data.Tips;

/// <summary>
/// FresherQuestUI的状态控制按钮
/// </summary>
public class FresherQuestUIStateBtn : MonoBehaviour {
    // button上的文字
    [SerializeField]
    private UILabel m_TxtLabel;

    // Button的控制器
    [SerializeField]
    private UIImageButton m_SelfImageButton;

    /// <summary>
    /// Starts from the Quest_AcceptQuest text with the button enabled. UnAward switches to the
    /// Quest_AcceptPrize text, and Doing shows that text with the button disabled. HaveAward shows
    /// Quest_HaveReward with the button disabled, and other states keep the default.
    /// </summary>
    private void SetState(QuestState qState) {
        string content = SystemTips.GetTipsContent("Quest_AcceptQuest");
        m_SelfImageButton.isEnabled = true;

        switch (qState) {
            case QuestState.UnAward:
                content = SystemTips.GetTipsContent("Quest_AcceptPrize");
                break;
            case QuestState.Doing:
                content = SystemTips.GetTipsContent("Quest_AcceptPrize");
                m_SelfImageButton.isEnabled = false;
                break;
            case QuestState.HaveAward:
                content = SystemTips.GetTipsContent("Quest_HaveReward");
                m_SelfImageButton.isEnabled = false;
                break;
        }

        m_TxtLabel.text = content;
    }

    /// <summary>
    /// 根据Quest的信息设置按键是否可点击与文字信息
    /// </summary>
    public void SetState(QuestState qState, bool validTime) {
        // An out-of-time quest always shows the Quest_AcceptPrize text with the button disabled,
        // whatever its state.
        if (validTime) {
            this.SetState(qState);
        }
        else {
            string content = SystemTips.GetTipsContent("Quest_AcceptPrize");
            m_SelfImageButton.isEnabled = false;
            m_TxtLabel.text = content;
        }
    }

    /// <summary>
    /// 输入RGB的[0, 255]的颜色区间值,将其变为特效中常用的[0, 1]区间的值
    /// </summary>
    /// <param name="r">红</param>
    /// <param name="g">绿</param>
    /// <param name="b">蓝</param>
    private Color GetColorHelp(float r, float g, float b) {
        float rr = r / 255.0f;
        float gg = g / 255.0f;
        float bb = b / 255.0f;

        return new Color(rr, gg, bb, 1);
    }
}
