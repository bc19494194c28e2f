/*
 * Builds the second-level search option list for one FindFriendNameType chosen in the inspector
 * and keeps its label in step with the selected option. Awake reads that type's list from
 * FriendData.m_DicSearchSecondLevel, shows entry 0 as the default and clones one
 * Find_SecLvlMdlItem per entry into the grid. An item's click comes back through SetShowIndex,
 * which updates the label, calls friendUI_Ctrl.SetSearchItem and fires "OnClick" on m_fsm. The z
 * shifts and sibling-FSM events work as in the first-level list. While enabled, the label is
 * reloaded from FriendData.m_searchCurrentItems on each "Show_FriendSearchUI" message.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using HutongGames.PlayMaker;
using UnityEngine;

public class Find_SecLvlMdlList : MonoBehaviour
{
    [SerializeField]
    private UISimpleGrid simpleGrid;
    [SerializeField]
    private UIDraggablePanel parentPanel;

    [SerializeField]
    private UIPanel selfPanel;
    [SerializeField]
    private FriendUI_Ctrl friendUI_Ctrl;

    [SerializeField]
    private GameObject m_ElemPreb;

    [SerializeField]
    private UILabel m_showLabel;
    [SerializeField]
    private PlayMakerFSM m_fsm;

    /// <summary>
    /// Key for every dictionary lookup in this list and the index into m_searchCurrentItems; it is
    /// chosen per instance in the inspector.
    /// </summary>
    [SerializeField]
    private FindFriendNameType m_findNameType = FindFriendNameType.Max;

    /// <summary>
    /// index is an entry's m_nIndex but is used as a list position, so each m_nIndex must equal its
    /// position; for example, index 2 reads the third entry.
    /// </summary>
    public void SetShowIndex(byte index)
    {
        m_showLabel.text = FriendData.m_DicSearchSecondLevel[m_findNameType][index].m_strDesc;
        friendUI_Ctrl.SetSearchItem(m_findNameType, index);
        m_fsm.SendEvent("OnClick");
    }

    void Awake()
    {
        Dictionary<FindFriendNameType, List<SearchItemInfo>> dicSec = FriendData.m_DicSearchSecondLevel;
        // The guard compares the type's byte value with the dictionary's entry count and needs a
        // non-empty list. If it fails, an error is logged and nothing is built.
        if (dicSec != null && (byte)m_findNameType < dicSec.Count && dicSec[m_findNameType].Count > 0)
        {
            SearchItemInfo item = dicSec[m_findNameType][0];

            m_showLabel.text = item.m_strDesc;
            if (m_ElemPreb != null && simpleGrid != null)
            {
                // Entries are read without a null check, so the list must hold no null
                // SearchItemInfo.
                foreach(var itemInfo in dicSec[m_findNameType])
                {
                    AddModelItem(itemInfo.m_nIndex, itemInfo.m_strDesc);
                }
            }
        }
        else
        {
            Debug.LogError("Friend fiend mode list error.Can not initialize mode list.");
        }
    }

    private void AddModelItem(byte index, string modeName)
    {
        // A clone lacking Find_SecLvlMdlItem is destroyed. Otherwise it is added to the grid and
        // given its index, text, owner and type.
        GameObject modeItem = (GameObject)Instantiate(m_ElemPreb, m_ElemPreb.transform.position, m_ElemPreb.transform.rotation);

        if (modeItem != null)
        {
            Find_SecLvlMdlItem modeItemCmpt = modeItem.GetComponent<Find_SecLvlMdlItem>();
            if (modeItemCmpt != null)
            {
                simpleGrid.AddItemToGrid(modeItem, Vector3.zero);
                modeItemCmpt.SetItem(index, modeName, this, m_findNameType);

            }
            else
            {
                Destroy(modeItem);
            }
        }
    }

    private void OnTanchuFinishEvent()
    {
        selfPanel.enabled = true;
        parentPanel.ResetPosition();
    }

    private void OnSuojinFinishEvent()
    {
    }

    /// <summary>
    /// First the own panel is disabled and local z set to -5. Then "OnClick" goes to every other
    /// non-null FSM in friendUI_Ctrl.m_FSMs whose "bool" variable is false.
    /// </summary>
    private void OnTanchuPosition()
    {
        selfPanel.enabled = false;
        Vector3 localPos = gameObject.transform.localPosition;
        localPos.z = -5.0f;
        gameObject.transform.localPosition = localPos;
        var panels = friendUI_Ctrl.m_FSMs;
        if (panels != null)
        {
            int count = panels.Count;
            for (int i = 0; i < count; i++)
            {
                var panel = panels[i];
                if (panel != null)
                {
                    if (panel != m_fsm)
                    {
                        if (!panel.FsmVariables.FindFsmBool("bool").Value)
                        {
                            panel.SendEvent("OnClick");
                        }
                    }
                }
                else
                {
                    Debug.LogError("Find_SecLvlMdlList OnTanchuPosition failed.PlayMakerFSM can not be null.");
                }
            }
        }
    }

    private void OnSuoJinPosition()
    {
        Vector3 localPos = gameObject.transform.localPosition;
        localPos.z = 0.0f;
        gameObject.transform.localPosition = localPos;
    }

    private void OnInitData()
    {
        Dictionary<FindFriendNameType, List<SearchItemInfo>> dicSec = FriendData.m_DicSearchSecondLevel;
        if (dicSec != null && (byte)m_findNameType < dicSec.Count && dicSec[m_findNameType].Count > 0)
        {
            // m_searchCurrentItems is indexed by the type's byte value and holds the selected list
            // position. For example, a stored 1 with three entries shows the second entry, while 3
            // or more logs "data error".
            byte index = FriendData.m_searchCurrentItems[(byte)m_findNameType];
            if (dicSec[m_findNameType].Count > index)
            {
                SearchItemInfo info = dicSec[m_findNameType][index];
                m_showLabel.text = info.m_strDesc;
            }
            else
            {
                Debug.LogError("data error");
            }
        }
        else
        {
            Debug.LogError("Friend fiend mode list error.Can not initialize mode list.");

        }
    }

    #region MonoBehaviour functions

    /// <summary>
    /// The listener is added and removed with enable and disable, so OnInitData is registered once
    /// while the list is enabled.
    /// </summary>
    private void OnEnable()
    {
        Messenger.AddListener("Show_FriendSearchUI", OnInitData);
    }

    private void OnDisable()
    {
        Messenger.RemoveListener("Show_FriendSearchUI", OnInitData);
    }

    #endregion
}
