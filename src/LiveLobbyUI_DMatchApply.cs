/*
 * Shows the chosen mode's name and input hint, looked up through tip keys built from the enum
 * name. It also shows the free-text panel for the Other mode and the player panel for every other
 * mode. The mode drop-down is closed by sending an OnClick event to its PlayMaker FSM.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
/******************
 * 
 * 匹配模式规则
 * 
 * ******************/
public class LiveLobbyUI_DMatchApply : MonoBehaviour
{
    [SerializeField]
    private UILabel m_ModeLabel;
    [SerializeField]
    private PlayMakerFSM playerMakerFSM;

    [SerializeField]
    private GameObject mPersonPanel;
    [SerializeField]
    private GameObject mOtherPanel;

    [SerializeField]
    private UILabel mInputTips;


    public void ChooseMode(CreateRoomType mode)
    {
        // The tip key is "LiveMode_Name_" followed by the enum member name, for example
        // "LiveMode_Name_Personal".
        string modeName = SystemTips.GetTipsContent("LiveMode_Name_" + mode.ToString());
        m_ModeLabel.text = modeName;
        CloseModeList();
        if (mode == CreateRoomType.Other)
        {
            mOtherPanel.SetActive(true);
            mPersonPanel.SetActive(false);
        }
        else
        {
            mOtherPanel.SetActive(false);
            mPersonPanel.SetActive(true);
        }
        mInputTips.text = SystemTips.GetTipsContent("LiveMode_InputTip_" + mode.ToString());
    }

    void CloseModeList()
    {
        playerMakerFSM.Fsm.Event("OnClick");
    }
}
