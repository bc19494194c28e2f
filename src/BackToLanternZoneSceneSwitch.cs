/*
 * Returns the player to the fixed lantern map scene and reopens the lantern UI. The constructor
 * stores a zone window parameter and a flag that controls whether a pending stage-end story is
 * requested. PrepareUIAndData opens the magic book on the LanternScene. It then either sends a
 * story request to the server and waits for a reply, or shows the lantern world UI, plus the zone
 * UI when the player is not on the main plot. It clears the stage-end data in both cases.
 */
using System.Collections;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Lantern;

public class BackToLanternZoneSceneSwitch : SceneSwitchBase
{
    private bool mShowStory;
    LanternZoneWndParam m_Param;

    public BackToLanternZoneSceneSwitch(LanternZoneWndParam param, bool showStory)
    {
        mShowStory = showStory;
        m_Param = param;
    }

    public override string SceneName
    {
        get { return "map_of_new_lantern"; }
    }

    public override IEnumerator PrepareSwitch()
    {
        // Room state is reset before leaving for the lantern map.
        RoomData.ResetRoom();
        yield return null;
    }

    public override IEnumerator BeginSwitch()
    {
        IEnumerator itor = UIMgr.RevertCloth();
        while (itor.MoveNext())
            yield return null;
    }

    public override IEnumerator LoadSceneAnimation()
    {
        AnimationLoader.ClearStageSceneAnimation();
        yield return null;
    }

    public override IScenceType AddComponent()
    {
        LanternScene result = null;
        if (CSceneBehaviour.Current != null)
        {
            result = CSceneBehaviour.Current.gameObject.AddComponent<LanternScene>();
        }
        return result;
    }

    public override IEnumerator PrepareUIAndData()
    {
        IEnumerator itor = null;
        if (CSceneBehaviour.Current != null)
        {
            LanternScene curScene = CSceneBehaviour.Current.gameObject.GetComponent<LanternScene>();
            // Uses the LanternScene component that AddComponent attached to the current scene.
            itor = curScene.OpenMagicBook();
            while (itor.MoveNext())
                yield return null; 
        }

        // A story request is sent only when a stage-end story is pending and the caller asked for
        // it. In that case none of the lantern UI is shown in this method.
        if (LanternData.m_HasEndStroy && mShowStory)
        {
            // Keeps the zone parameter in shared LanternData while the story reply is pending.
            LanternData.m_TempParam = m_Param;

            GameMsg_C2S_RequestLanternStory msg = new GameMsg_C2S_RequestLanternStory();
            msg.m_StoryType = (int)LanternStroyType.StageEnd;
            msg.m_IsMainStage = LanternData.m_IsChooseMainPlot;
            // If no current zone is known, m_ZoneID keeps its default value.
            if (LanternData.m_CurZoneInfo != null)
            {
                msg.m_ZoneID = LanternData.m_CurZoneInfo.m_ZoneIndex;
            }
            msg.m_StageID = LanternData.m_ChoosedStage;

            NetworkMgr.SendMsg(msg);
            // Waits on two message types, the story result and the story failure, so either reply
            // ends the wait.
            MsgWaitMgr.StartWaiting(new GameMsgType[]
                {
                    GameMsgType.MSG_S2C_RequestLanternStoryRes,
                    GameMsgType.MSG_S2C_RequestLanternStoryFail,
                });
        }
        else
        {
            itor = UIMgr.ShowUIAsync(UIFlag.ui_lanternworld, null);
            while (itor.MoveNext())
                yield return null;

            // 章节剧情通关时
            if (!LanternData.m_IsChooseMainPlot)
            {
                // The zone window is opened on top of the world UI, with the stored parameter,
                // only when the main plot is not chosen.
                itor = UIMgr.ShowUIAsync(UIFlag.ui_lanternzone, m_Param);
                while (itor.MoveNext())
                    yield return null;
            }

            UIMgr.SetMainUI(UIFlag.ui_lanternworld);
        }

        // Runs after both branches, so the stage-end data is cleared even when a story request is
        // still pending.
        LanternData.ClearLanternStageEndData();
    }
}
