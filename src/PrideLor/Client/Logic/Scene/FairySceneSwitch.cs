/*
 * Enters the dance group fairy scene, dropping only the stage animation cache and attaching the
 * fairy scene component. Once the fairy screen is shown and made main, any pending BackToWorldData
 * left in DanceGroupFairyData is turned into feedback. It becomes a kick notice when it carries a
 * role, or an OK tips box with the looked-up tip text otherwise. The pending data is then cleared.
 */
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Logic.Tips;

namespace PrideLor.Client.Logic.Scene
{
    public class FairySceneSwitch : SceneSwitchBase
    {
        #region 属性

        public override string SceneName
        {
            get { return CommonDef.FAIRY_SCENE_NAME; }
        }

        #endregion

        #region 重载实现

        public override IEnumerator LoadSceneAnimation()
        {
            AnimationLoader.ClearStageSceneAnimation();
            yield return null;
        }

        public override IScenceType AddComponent()
        {
            IScenceType scene = null;
            IUnityLogic unityLogic = CommonLogicData.UnityLogic;
            if (unityLogic != null)
            {
                scene = unityLogic.AddCompent(ScenceType.Fairy_Scene);
            }
            return scene;
        }

        public override IEnumerator PrepareUIAndData()
        {
            IUnityLogic unityLogic = CommonLogicData.UnityLogic;
            if (null != unityLogic)
            {
                IEnumerator itor = unityLogic.ShowUIAsync(UIFlag.ui_dancegroup_fairy, null);
                while (itor.MoveNext())
                {
                    yield return null;
                }

                unityLogic.SetMainUI(UIFlag.ui_dancegroup_fairy);

                BackToWorldData data = DanceGroupFairyData.m_DataBackToWorld;
                if (null != data)
                {
                    string backTips = data.m_strTips;
                    if (false == string.IsNullOrEmpty(backTips))
                    {
                        // A positive m_nRoleID sends the role's name and VIP details to the kick
                        // screen through a RoomKickInfo; a role ID of 0 or less falls through to
                        // the plain tips box. Nothing is shown at all when m_strTips is null or
                        // empty.
                        if (data.m_nRoleID > 0)
                        {
                            RoomKickInfo dataRoomKick = new RoomKickInfo();
                            dataRoomKick.m_nRoleID = data.m_nRoleID;
                            dataRoomKick.m_strRoleName = data.m_strRoleName;
                            dataRoomKick.m_bIsVIP = data.m_bIsVIP;
                            dataRoomKick.m_nVIPLevel = data.m_nVIPLevel;

                            itor = unityLogic.ShowUIAsync(UIFlag.ui_roomkick, dataRoomKick);
                            while (itor.MoveNext())
                            {
                                yield return null;
                            }
                        }
                        else
                        {
                            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(backTips), (CallBKNoData)null);
                        }
                    }
                    // Cleared even when the tips string is empty, so the same data is not shown
                    // again on a later entry into this scene.
                    DanceGroupFairyData.m_DataBackToWorld = null;
                }
            }
        }

        #endregion
    }
}
