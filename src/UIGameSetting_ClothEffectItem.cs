/*
 * Dropdown entry for one cloth effect level: it stores the level, the owning settings control and
 * an FSM, and on click fires the FSM's "OnClick" event and then makes its level the current one.
 */
using UnityEngine;

public class UIGameSetting_ClothEffectItem : DragpanelItem {
  public UILabel LabelItem {
    get {
      return m_lblItemText;
    }
  }

  public void SetItemInfo(int level, string nItemName, UIGameSetting_Control uiGS_Control, PlayMakerFSM fsm) {
    m_nLevel = level;
    m_lblItemText.text = nItemName;
    m_UIGS_Control = uiGS_Control;
    m_FSM = fsm;
  }

  void OnClickChangeEffect() {
    m_FSM.SendEvent("OnClick");
    // The control saves this level and rebuilds the dropdown around it.
    m_UIGS_Control.RefreshClothEffectItem(m_nLevel);
  }

  [SerializeField]
  UILabel m_lblItemText;

  int m_nLevel;
  UIGameSetting_Control m_UIGS_Control;
  PlayMakerFSM m_FSM;
}
