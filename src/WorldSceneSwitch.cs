/*
 * Handles the switch back to the "world_modify" scene, taking a UI flag and optional
 * BackToWorldData. First it detaches the guide arrow. Next it clears animations left by other
 * scenes and attaches a WorldScene component. It then enters the building named by the flag, may
 * open a second UI and may show a kick dialog or tip box. The world UI is set as main in every
 * case. When finishing, it sends a lantern-room or fairy request if the flag calls for one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Scene;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Loader;

public class WorldSceneSwitch : SceneSwitchBase
{
    /// <summary>
    /// The constructor always overwrites this default.
    /// </summary>
    private UIFlag m_Flag = UIFlag.ui_world;
    /// <summary>
    /// When null, no second UI, kick dialog or tip is shown.
    /// </summary>
    private BackToWorldData m_Data = null;

    public WorldSceneSwitch(UIFlag flag, BackToWorldData data)
    {
        m_Flag = flag;
        m_Data = data;
    }

    public override string SceneName
    {
        get
        {
            return "world_modify";
        }
    }

    public override IEnumerator BeginSwitch()
    {
        DynamicPrefabMgr.Instance.GuideArrow.DettachGuideArrow();
        yield return null;
    }

    public override IEnumerator LoadSceneAnimation()
    {
        AnimationLoader.ClearRoomSceneAnimation();
        AnimationLoader.ClearStageSceneAnimation();
        AnimationLoader.ClearGuideSceneAnimation();
        AnimationLoader.ClearWeddingOutSceneAnimation();
        AnimationLoader.ClearStudioSceneAnimation();
        AnimationLoader.ClearBigMamaSceneAnimation();
        yield return null;
    }

    public override PrideLor.Client.Logic.IScenceType AddComponent()
    {
        IScenceType scene = null;
        if (CSceneBehaviour.Current != null)
        {
            scene = CSceneBehaviour.Current.gameObject.AddComponent<WorldScene>();
        }
        return scene;
    }

    public override IEnumerator PrepareUIAndData()
    {
        IEnumerator itor = null;
        // Without a current behaviour or a WorldScene component, InBuilding and the second UI are
        // skipped, but tips and the main UI still run.
        if (CSceneBehaviour.Current != null)
        {
            WorldScene scene = CSceneBehaviour.Current.gameObject.GetComponent<WorldScene>();
            if (scene != null)
            {
                itor = scene.InBuilding(m_Flag);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                // The second UI opens only after InBuilding has finished, and ExData is passed as
                // its data.
                if (m_Data != null && m_Data.m_SecondFlagToWorld != null)
                {
                    itor = UIMgr.ShowUIAsync(m_Data.m_SecondFlagToWorld.NextUIFlag, m_Data.m_SecondFlagToWorld.ExData);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
        }

        // For the fairy flag, no kick or tip message is shown; FinishSwitch sends m_Data with the
        // fairy request.
        if (m_Flag != UIFlag.ui_dancegroup_fairy)
        {
            // Only a non-empty tip string leads to either message.
            if (m_Data != null && m_Data.m_strTips.Length > 0)
            {
                // The role ID is unsigned, so any nonzero ID means a kick by that role. For
                // example, ID 7 opens ui_roomkick with that role's name and VIP details, while ID
                // 0 shows the tip text in an OK box.
                if (0u < m_Data.m_nRoleID)
                {
                    RoomKickInfo dataRoomKick = new RoomKickInfo();
                    dataRoomKick.m_nRoleID = m_Data.m_nRoleID;
                    dataRoomKick.m_strRoleName = m_Data.m_strRoleName;
                    dataRoomKick.m_bIsVIP = m_Data.m_bIsVIP;
                    dataRoomKick.m_nVIPLevel = m_Data.m_nVIPLevel;
                    itor = UIMgr.ShowUIAsync(UIFlag.ui_roomkick, dataRoomKick);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
                else
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(m_Data.m_strTips), null);
                }
            }
        }
        // Always ui_world, whichever flag was passed in.
        UIMgr.SetMainUI(UIFlag.ui_world);
    }

    public override IEnumerator FinishSwitch()
    {
        // Only these two flags send a request; any other flag just waits one frame.
        if (m_Flag == UIFlag.ui_lanternworld)
        {
            LanternData.RequestCreatLanternRoom();
        }
        else if (m_Flag == UIFlag.ui_dancegroup_fairy)
        {
            DanceGroupFairyData.RequestGoToFairy(m_Data);
        }
        yield return null;
    }
}
