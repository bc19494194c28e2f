/*
 * Rebuilds the helper prop grid from the current stage's help prop list. One reused row is taken
 * per non-zero id, in list order, and each is handed the shared control. The scroll panel is then
 * reset to the new contents.
 */
using UnityEngine;
using PrideLor.Client.Logic.Lantern;

public class LanternProp_PropList : MonoBehaviour {

    [SerializeField]
    LanternPropUI_Control m_Control;
    [SerializeField]
    UIDraggablePanel m_ParentPanel;
    [SerializeField]
    GameObject m_Prefab;
    [SerializeField]
    UISimpleGrid m_PropGrid;

    private DragpanelItemCache<LanternProp_PropItem> m_ItemCache;

    public void InitPropList() {

        if (m_ItemCache == null) {
            m_ItemCache = new DragpanelItemCache<LanternProp_PropItem>(
                m_Prefab,
                m_PropGrid);
        }
        m_ItemCache.ResetCache();

        for (int i = 0; i < LanternData.m_StageHelpPropList.Count; i++) {
            // Zero entries are skipped, so they make no row.
            if (LanternData.m_StageHelpPropList[i] != 0) {
                LanternProp_PropItem item = m_ItemCache.OccupyItem();
                if (item != null) {
                    item.SetPropInfo(LanternData.m_StageHelpPropList[i], m_Control);
                }
            }
        }

        m_ParentPanel.ResetPosition();
    }

}
