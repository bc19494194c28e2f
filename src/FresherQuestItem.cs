/*
 * One day entry in the newcomer quest list. It holds its QuestItem, shows a day title and finished
 * or claimable badges, and acts as a radio button. The list calls SetRadioRoot once to join the
 * shared radio group and link the controller, then calls Init, SetState and SetTitle. Checking the
 * box forwards the item to UIFresherQuest_Ctrl.OnSelectItem.
 */
using UnityEngine;
using PrideLor.Client.Logic.Quest;
using PrideLor.Client.Network.Quest;
using PrideLor.Client.Data.Quest;
using PrideLor.Client.Data.Tips;

public class FresherQuestItem : DragpanelItem {
    // 单选框,这边因为和DraggablePanel搭配使用,重写了UICheckbox的点击事件,
    // 用FresherQuestItem.OnClickEvent的方法达到了此单选框被点击时可以进行对应的操作
    [SerializeField]
    private UICheckboxExtern m_SelfCheckBox;

    // 显示的哪一天
    [SerializeField]
    private UILabel m_LabelDay;

    // 任务完成后显示的完成状态
    [SerializeField]
    private GameObject m_StateFinish;

    // 完成任务后显示的可领取状态
    [SerializeField]
    private GameObject m_StateCanFinish;

    // 此任务对应的控制器
    private UIFresherQuest_Ctrl m_FresherQuestCtrl;

    // 此任务对应的任务数据
    private QuestItem m_QuestInfo;

    public QuestItem GetQuestItem {
        get { return m_QuestInfo; }
    }

    public void Init(QuestItem info) {
        m_QuestInfo = info;
    }

    // 通过调用此方法选择是否显示可领取奖励的状态
    public void SetState(QuestState state, bool validTime) {
        // With validTime false, both badges are hidden whatever the state. Otherwise HaveAward
        // shows only the finished badge, UnAward only the claimable one, and any other state shows
        // neither.
        if (validTime) {
            if (state == QuestState.HaveAward) {
                m_StateFinish.SetActive(true);
                m_StateCanFinish.SetActive(false);
            }
            else if (state == QuestState.UnAward) {
                m_StateCanFinish.SetActive(true);
                m_StateFinish.SetActive(false);
            }
            else {
                m_StateCanFinish.SetActive(false);
                m_StateFinish.SetActive(false);
            }
        }
        else {
            m_StateCanFinish.SetActive(false);
            m_StateFinish.SetActive(false);
        }
    }

    // 设置单选框组的父亲节点,并且实现了FresherQuestItem.OnClickEvent的功能
    public void SetRadioRoot(Transform target, UIFresherQuest_Ctrl fresherQuestCtrl) {
        m_FresherQuestCtrl = fresherQuestCtrl;
        m_SelfCheckBox.radioButtonRoot = target;
        // Sets the inherited m_HasInit flag; the list calls this method only while HasInit() is
        // false.
        m_HasInit = true;
    }

    public void SetTitle(string title) {
        m_LabelDay.text = title;
    }

    public UICheckboxExtern GetCheckBox() {
        return m_SelfCheckBox;
    }

    /// <summary>
    /// 处理此单选框的事件
    /// </summary>
    public void OnClickEvent(bool isCheck) {
        // Unchecking is ignored, and so is any click before SetRadioRoot has supplied the
        // controller.
        if (isCheck && m_FresherQuestCtrl != null) {
            m_FresherQuestCtrl.OnSelectItem(this);
        }
    }
}
