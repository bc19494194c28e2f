/*
 * Builds a list of first-level friend search types and keeps its label in step with the chosen
 * type. Awake reads FriendData.m_SearchFirst, shows entry 1 as the default label and clones
 * m_ElemPreb once per entry into the grid. SetShowType, called with a picked type, updates the
 * label, passes the type to friendUI_Ctrl and fires "OnClick" on m_fsm. OnTanchuPosition and
 * OnSuoJinPosition shift the list on z; on the first of these, "OnClick" also goes to each other
 * FSM in friendUI_Ctrl.m_FSMs whose "bool" variable is false. While enabled, the list reloads its
 * label on each "Show_FriendSearchUI" message.
 */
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
public class Find_FirstLvlMdlList : MonoBehaviour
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
    /// Stays Max until Awake or SetShowType assigns a type; Awake takes it from the m_nIndex of
    /// m_SearchFirst[1].
    /// </summary>
    private FindFriendType m_showType = FindFriendType.Max;

    /// <summary>
    /// Indexes m_SearchFirst by the type's byte value, so each entry's list position must match its
    /// type value; for example, type 1 reads m_SearchFirst[1].
    /// </summary>
    public void SetShowType(FindFriendType type)
    {
        m_showType = type;
        m_showLabel.text = FriendData.m_SearchFirst[(byte)m_showType].m_strDesc;
        friendUI_Ctrl.SetSearchType(m_showType);
        m_fsm.SendEvent("OnClick");
    }

    void Awake()
    {
        var first = FriendData.m_SearchFirst;
        // Setup only runs when the list holds exactly two entries. A null list or any other count
        // logs an error, leaves the grid empty and keeps m_showType at Max.
        if (FriendData.m_SearchFirst != null && first.Count == 2)
        {
            SearchItemInfo item = FriendData.m_SearchFirst[1];
            if (item != null)
            {
                m_showType = (FindFriendType)item.m_nIndex;
                m_showLabel.text = item.m_strDesc;
                if (m_ElemPreb != null && simpleGrid != null)
                {
                    var firstLvl = FriendData.m_SearchFirst;
                    int cnt = firstLvl.Count;
                    // A null entry is logged and skipped, so the grid can hold fewer items than
                    // the list has entries.
                    for (int i = 0; i < cnt; i++)
                    {
                        var itemInfo = firstLvl[i];

                        if (itemInfo != null)
                        {
                            AddModelItem(itemInfo.m_nIndex, itemInfo.m_strDesc);
                        }
                        else
                        {
                            Debug.LogError("Find_FirstLvlMdlList Awake failed.SearchItemInfo can not be null.");
                        }
                    }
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
        // The clone takes the prefab's own position and rotation before AddItemToGrid places it. A
        // clone without Find_FirstLvlMdlItem is destroyed instead of being added.
        GameObject modeItem = (GameObject)Instantiate(m_ElemPreb, m_ElemPreb.transform.position, m_ElemPreb.transform.rotation);

        if (modeItem != null)
        {
            Find_FirstLvlMdlItem modeItemCmpt = modeItem.GetComponent<Find_FirstLvlMdlItem>();
            if (modeItemCmpt != null)
            {
                simpleGrid.AddItemToGrid(modeItem, Vector3.zero);
                modeItemCmpt.SetItem(index, modeName, this);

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
    /// The own panel is disabled and local z set to -5. OnTanchuFinishEvent later re-enables the
    /// panel and resets parentPanel's position, and OnSuoJinPosition sets z back to 0.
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
                if(panel != null)
                {
                    // m_FSMs includes m_fsm itself, which is skipped here. A null entry is logged
                    // and the loop goes on.
                    if(panel != m_fsm)
                    {
                        // An FSM whose "bool" variable is already true gets no event; only those
                        // at false receive "OnClick".
                        if(!panel.FsmVariables.FindFsmBool("bool").Value)
                        {
                            panel.SendEvent("OnClick");
                        }
                    }
                }
                else
                {
                    Debug.LogError("Find_FirstLvlMdlList OnTanchuPosition failed.PlayMakerFSM can not be null.");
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
        // The current type from FriendData.m_searchCurrentType is used as a list position. An
        // out-of-range value logs an error and leaves the label as it was, and a null entry is
        // skipped silently.
        if ((byte)FriendData.m_searchCurrentType < FriendData.m_SearchFirst.Count)
        {
            SearchItemInfo info = FriendData.m_SearchFirst[(byte)FriendData.m_searchCurrentType];
            if (info != null)
            {
                m_showLabel.text = info.m_strDesc;
            }
        }
        else
        {
            Debug.LogError("Find_FirstLvlMdlList error. Init Data error");
        }
    }

    #region MonoBehaviour functions

    /// <summary>
    /// The listener is added on enable and removed on disable, so OnInitData is registered once per
    /// enabled period and a disabled list gets no refresh callbacks.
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
