/*
 * Builds and refreshes the scrollable list of newcomer quest days from FresherQuestData.
 * InitItemList takes one pooled FresherQuestItem per quest and joins it to this transform as the
 * shared radio group. It also selects the current quest and sets each item's badges and day title.
 * RefreshItemList later updates the same items in place, so it must follow InitItemList and relies
 * on GetQuests() still having at least as many entries as there are items.
 */
using UnityEngine;
using PrideLor.Client.Logic.Quest;
using PrideLor.Client.Network.Quest;
using PrideLor.Client.Data.Quest;
using PrideLor.Client.Data.Tips;

public class FresherQuestItemList : MonoBehaviour {
    // 单项预设
    [SerializeField]
    private GameObject m_ItemPrefab;

    // 方阵
    [SerializeField]
    private UISimpleGrid m_SelfGrid;

    // 控制器
    [SerializeField]
    private UIFresherQuest_Ctrl m_FresherQuestUICtrl;

    [SerializeField]
    private UIDraggablePanel m_DraggablePanel;

    private DragpanelItemCache<FresherQuestItem> m_ItemCache; // 缓存机制

    // 初始化所有的任务
    public void InitItemList() {
        if (m_ItemCache == null) {
            m_ItemCache = new DragpanelItemCache<FresherQuestItem>(m_ItemPrefab, m_SelfGrid);
        }
        m_ItemCache.ResetCache();

        // 获取新手任务列表
        var questList = FresherQuestData.GetQuests();

        if (questList.Count > 0) {
            for (int i = 0; i < questList.Count; i++) {
                var item = m_ItemCache.OccupyItem();

                if (item != null) {
                    // 设置父节点
                    if (item.HasInit() == false) {
                        item.SetRadioRoot(transform, m_FresherQuestUICtrl); // radiobutton的父亲节点,此组中只能有一个被选中
                    }

                    var itemQuestInfo = questList[i]; // Quest数据信息
                    var questDoc = FresherQuestData.GetQuestDocByID(itemQuestInfo.m_nQuestID); // Quest数据文档

                    // A quest without a document still takes a slot but is left uninitialised.
                    if (questDoc != null) {
                        // 初始化控件数据
                        item.Init(itemQuestInfo);

                        // 初始化选中的数据
                        if (questList[i].m_nQuestID == FresherQuestData.m_CurrentQuest) {
                            if (item.GetCheckBox().isChecked) { // 如果已经是被选中状态
                                // For an already checked box the handler is called directly, so
                                // the controller still learns of the selection; the box is then
                                // forced checked.
                                item.OnClickEvent(true);
                            }
                            item.GetCheckBox().CheckedInstantly = true;
                        }
                        
                        // A quest is in time when its ID does not exceed the current quest. For
                        // example, with current quest 3, quests 1 to 3 show their badges and quest
                        // 4 shows none.
                        bool validTime = questList[i].m_nQuestID <= FresherQuestData.m_CurrentQuest ? true : false;
                        item.SetState((QuestState)itemQuestInfo.m_nState, validTime);

                        // 根据questID获取相应的天数数据
                        string title = SystemTips.GetTipsContent("SevenDay_Day", string.Empty, questDoc.m_nDay.ToString());
                        item.SetTitle(title);
                    }
                }
            }
        }

        // Once the list is filled, spring motion is turned off, the content is kept within bounds
        // and the scroll returns to its start.
        m_DraggablePanel.DisableSpring();

        m_DraggablePanel.RestrictWithinBounds(true);
        
        m_DraggablePanel.ResetPosition();
    }

    /// <summary>
    /// 更新已有的item中的数据
    /// </summary>
    public void RefreshItemList() {
        // Pairs cached item i with GetQuests()[i]. OnClickEvent is fired again for the checked
        // item, so the controller is notified with the updated data.
        for (int i = 0; i < m_ItemCache.ItemList.Count; i++) {
            m_ItemCache.ItemList[i].Init(FresherQuestData.GetQuests()[i]);

            var questDoc = FresherQuestData.GetQuestDocByID(m_ItemCache.ItemList[i].GetQuestItem.m_nQuestID);

            if (questDoc != null) {
                bool validTime = FresherQuestData.GetQuests()[i].m_nQuestID <= FresherQuestData.m_CurrentQuest ? true : false;
                m_ItemCache.ItemList[i].SetState((QuestState)FresherQuestData.GetQuests()[i].m_nState, validTime);
            }

            if (m_ItemCache.ItemList[i].GetCheckBox().isChecked) {
                m_ItemCache.ItemList[i].OnClickEvent(true);
            }
        }
    }
}
