/*
 * Window for the audition step of the tutorial: OnShowWnd keeps any GuideSwitchInfo passed in the
 * window data, and closing the window switches to the world scene with that info.
 */
using UnityEngine;
using PrideLor.Client.Common;

public class GuideAuditionUI_Ctrl : UIWnd 
{
    private GuideSwitchInfo m_SecondFlagData = null;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_guideaudition; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null)
        {
            m_SecondFlagData = wndData.ExData as GuideSwitchInfo;
        }

        PrideLor.Client.Common.Messengers.Messenger<uint>.Broadcast("QuestFunction", 27);
        
        base.OnShowWnd(wndData);
    }

    void OnClickClose()
    {
        // m_SecondFlagData stays null when no GuideSwitchInfo was passed, and is then sent on as
        // null.
        BackToWorldData backToWorldData = new BackToWorldData();
        backToWorldData.m_SecondFlagToWorld = m_SecondFlagData;

        PrideLor.Client.Logic.Scene.SceneSwitchMgr.TrySwitch(new WorldSceneSwitch(UIFlag.ui_world, backToWorldData));
    }

    void Update()
    {
    }
}
