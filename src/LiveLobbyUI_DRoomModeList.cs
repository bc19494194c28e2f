/*
 * Builds the mode drop-down in Awake. It instantiates the prefab once for Personal and then once
 * for each enum value from DanceGroup through Other, and the first item selects its mode on the
 * lobby controller. RelocateMode scrolls the parent panel so the item for a mode lines up with the
 * dock. OpenModeList shows the popup and relocates, or records the mode when it is called before
 * Awake. The animation-end handlers turn this panel on or off.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;

/*************************
 * 
 * 匹配模式挂载
 * 
 * ***********************/
[RequireComponent(typeof(UISimpleGrid))]
public class LiveLobbyUI_DRoomModeList : MonoBehaviour
{
    [SerializeField]
    private UIPanel m_ModePopupUI;
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;
    [SerializeField]
    private Transform m_Dock;
    [SerializeField]
    private GameObject m_ElemPreb;
    [SerializeField]
    private LiveLobbyUI_Ctrl lobbyCtrl;

    [SerializeField]
    private UISimpleGrid m_SimpleGrid;
    [SerializeField]
    Vector3 m_Shifting = Vector3.zero;

    /// <summary>
    /// m_bStart is true once Awake has run. m_bIgnore keeps a mode requested before Awake from
    /// being overwritten by the first item. m_DockMode is the mode currently at the dock.
    /// </summary>
    bool m_bStart = false;
    bool m_bIgnore = false;
    CreateRoomType m_StartMode = CreateRoomType.Personal;
    CreateRoomType m_DockMode = CreateRoomType.Personal;

    [SerializeField]
    UIPanel m_SelfPanel;

    void Awake()
    {
        m_bStart = true;
        if(m_ElemPreb != null && m_SimpleGrid != null)
        {
            AddModelItem((byte)CreateRoomType.Personal, SystemTips.GetTipsContent("LiveMode_Name_" + CreateRoomType.Personal.ToString()), true);
            // The loop casts every value between DanceGroup and Other to a mode, so those enum
            // values are expected to be consecutive.
            for (int i = (byte)CreateRoomType.DanceGroup; i <= (byte)CreateRoomType.Other; ++i)
            {
                string key = "LiveMode_Name_" + ((CreateRoomType)i).ToString();
                AddModelItem((byte)i, SystemTips.GetTipsContent(key), false);
            }

            RelocateMode(m_StartMode);
        }
    }

    void AddModelItem(byte mode, string modeName, bool bFirst)
    {
        // Clones of the prefab that lack the mode item component are destroyed and never added to
        // the grid.
        GameObject item = (GameObject)GameObject.Instantiate(m_ElemPreb, m_ElemPreb.transform.localPosition, m_ElemPreb.transform.localRotation);
        if(item != null)
        {
            LiveLobbyUI_DMatchModeItem reward = item.GetComponent<LiveLobbyUI_DMatchModeItem>();
            if(reward != null)
            {
                m_SimpleGrid.AddItemToGrid(item, m_Shifting);
                reward.SetMode(mode, modeName);
                reward.SetMatchApply(lobbyCtrl);
                if(bFirst)
                {
                    m_DockMode = reward.Mode;
                    lobbyCtrl.ChooseMode(m_DockMode);
                    if(!m_bIgnore)
                        m_StartMode = m_DockMode;
                }
            }
            else
                Object.Destroy(item);
        }
    }

    //把某个模式放到默认位置
    void RelocateMode(CreateRoomType mode)
    {
        // The shift is the dock minus the item, both in the parent panel's space. For example, an
        // item at (0,-120) and a dock at (0,-40) give a shift of (0,80). After the move the panel
        // is kept within its bounds.
        if(m_DockMode != mode)
        {
            foreach (Transform element in transform)
            {
                LiveLobbyUI_DMatchModeItem matchItem = element.GetComponent<LiveLobbyUI_DMatchModeItem>();
                if (matchItem != null && matchItem.Mode == mode)
                {
                    Vector3 t0 = m_ParentPanel.transform.InverseTransformPoint(element.position);
                    Vector3 t1 = m_ParentPanel.transform.InverseTransformPoint(m_Dock.position);
                    Vector3 vShift = t1 - t0;
                    m_ParentPanel.MoveRelative(vShift);
                    m_ParentPanel.RestrictWithinBounds(true);
                    m_DockMode = mode;
                }
            }
        }
    }

    public void OpenModeList(CreateRoomType mode)
    {
        m_ModePopupUI.gameObject.SetActive(true);
        // Before Awake the mode is only stored, and Awake docks it through m_StartMode.
        if (m_bStart)
            RelocateMode(mode);
        else
        {
            m_bIgnore = true;
            m_StartMode = mode;
        }
    }

    /// <summary>
    /// Enables this panel through SetPanelState. OnSuojinFinishEvent below disables it.
    /// </summary>
    void OnTanchuFinishEvent()
    {
        SetPanelState(true);
    }

    void OnSuojinFinishEvent()
    {
        SetPanelState(false);
    }
    public void SetPanelState(bool stat)
    {
        m_SelfPanel.enabled = stat;
    }
}
