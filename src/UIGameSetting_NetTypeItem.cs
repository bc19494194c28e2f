/*
 * Dropdown entry for a network-type choice: it stores the type, the owning settings control and an
 * FSM, and on click fires the FSM's "OnClick" event and asks the control to refresh the
 * network-type checkboxes with its type.
 */
using UnityEngine;

public class UIGameSetting_NetTypeItem : DragpanelItem {
  public UILabel LabelItem {
    get {
      return m_netTypeItemText;
    }
  }

  public void SetItemInfo(byte nType, string nItemName, UIGameSetting_Control uiGS_Control, PlayMakerFSM fsm) {
    m_nType = nType;
    m_netTypeItemText.text = nItemName;
    m_UIGS_Control = uiGS_Control;
    m_FSM = fsm;
  }

  void OnClickChangeNetType() {
    m_FSM.SendEvent("OnClick");
    m_UIGS_Control.RefreshNetTypeItem(m_nType);
  }

  [SerializeField]
  UILabel m_netTypeItemText;

  byte m_nType;
  UIGameSetting_Control m_UIGS_Control;
  PlayMakerFSM m_FSM;
}
