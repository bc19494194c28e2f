/*
 * Shows dance-group hall guide tips on FunctionGuideDock anchors and, as the IFunctionHandler
 * handed to the dock, reacts to its continue and stop callbacks.
 */
using UnityEngine;

using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;

public class DanceGroupHallGuide : MonoBehaviour, IFunctionHandler
{
    [SerializeField]
    DanceGroupHallUI_Control m_HallControl = null;
    [SerializeField]
    FunctionGuideDock m_OpenHallDock = null;
    [SerializeField]
    FunctionGuideDock m_ClickItemDock = null;

    /// <summary>
    /// Dock used by ShowDanceHallGuide; callers set it first, so the tip appears on the dock chosen
    /// last.
    /// </summary>
    FunctionGuideDock m_CurHallGuideDock = null;

    public void AddStopGuideListener()
    {
        Messenger.AddListener("NewGuide_CompleteGudieDanceGroupHall", OnGuideStop);
    }

    public void RemoveStopGuideListener()
    {
        Messenger.RemoveListener("NewGuide_CompleteGudieDanceGroupHall", OnGuideStop);
    }

    public void OnGuideContinue()
    {
        ShowHallGuideArrow();
    }

    public void OnGuideStop()
    {
        // Re-enables the panel dragging that ShowHallGuideArrow turned off and detaches the shared
        // function guide.
        m_HallControl.SetDragPanelState(true);
        DynamicPrefabMgr.Instance.FunctionGuide.Detach();
    }

    private void ShowHallGuideArrow()
    {
        // Without a main player or role attributes, the guide counts as unfinished and is shown.
        bool bFinished = false;
        if (null != CommonLogicData.MainPlayer && null != CommonLogicData.MainPlayer.RoleAttr)
        {
            bFinished = CommonLogicData.MainPlayer.RoleAttr.HasFinishGuide(GuideType.DanceGroup);
        }
        if (!bFinished)
        {//还没有为公会展开过操作列表
            m_CurHallGuideDock = m_ClickItemDock;
            ShowDanceHallGuide("DanceGroup_OpenMenu");
            m_HallControl.SetDragPanelState(false);
            //设置已展开过
            GameMsg_C2S_RequestGuideFinish msg = new GameMsg_C2S_RequestGuideFinish();
            // The server is told the DanceGroup guide is finished as soon as it is shown, not when
            // the player completes it.
            msg.mGuideType = (uint)GuideType.DanceGroup;
            NetworkMgr.SendMsg(msg);
        }
    }

    public void ShowGudieDialog()
    {
        m_CurHallGuideDock = m_OpenHallDock;
        ShowDanceHallGuide("DanceGroupGuide_OpenHall");
    }

    private void ShowDanceHallGuide(string str)
    {
        if (null != m_CurHallGuideDock)
        {
            m_CurHallGuideDock.ShowGuide(SystemTips.GetTipsContent(str), false, this, null);
        }
    }
}
