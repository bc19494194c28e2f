/*
 * Places players in the outdoor ceremony scene. Awake takes the current scene's camera, points its
 * spring follow at the main player, and keeps the stand positions of the first group.
 * PlayerEnterScene puts the main player on the first stand point and every other shown player at
 * its stored role position and orientation. NewPlayerEnter and OldPlayerEnter place players who
 * arrive later. Every placement method reads m_TransPlayerPos[0], so Awake must have run while a
 * current scene existed.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.DanceGroup;

public class CeremonyOutScene : ICeremonyOutScene
{
	
    // 场景
    CSceneCamera m_SceneCamera;
    /// <summary>
    /// 玩家在场景中的位置
    /// </summary>
    Transform[] m_TransPlayerPos;

	#region unity call back
	/// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
        if (CSceneBehaviour.Current != null)
        {
            // The camera is kept only if it is a CSceneCamera. Otherwise m_SceneCamera is null and
            // the spring target is not set.
            m_SceneCamera = CSceneBehaviour.Current.CameraControl as CSceneCamera;
            PlayerBase mainPlayer = PrideLor.Client.Logic.CommonLogicData.MainPlayer;
            if(m_SceneCamera!=null && mainPlayer != null)
            {
                m_SceneCamera.SpringControl.PlayerTran = mainPlayer.cachedTransform;
            }

            // Only group 0 of StandPlayerPosition is used. An empty array here throws.
            m_TransPlayerPos = CSceneBehaviour.Current.StandPlayerPosition[0].PlayerPosition;
        }
    }
	#endregion

    //------------------------------------------------------
    public override void PlayerEnterScene(bool bNewStyle, bool bRefresh)
    {
        var list = DanceGroupCeremonyData.m_ListShowPlayers;
        for (int i = 0; i < list.Count; ++i)
        {
            var player = list[i];
            if (player != null)
            {
                // 判断主角色
                Vector3 tempVec = Vector3.zero;
                float fAngle = 0f;
                if (PrideLor.Client.Logic.CommonLogicData.IsMainPlayer(player.RoleAttr.RoleID))
				{
					// On a refresh the main player keeps its current position and style, and only
					// the other players are placed again.
					if (bRefresh)
					{
						continue;
					}
					player.cachedTransform.position = m_TransPlayerPos[0].position;
                    player.cachedTransform.rotation = m_TransPlayerPos[0].rotation;
				}
                else
				{
					tempVec = player.RoleAttr.RolePosition;
					// Raised by 0.01 on y; for example, a stored y of 2.0 becomes 2.01.
					tempVec.y += 0.01f;
					fAngle = player.RoleAttr.RoleOrient;
					player.cachedTransform.position = tempVec;
                    // RoleOrient is used as a yaw in degrees around the world up axis.
                    player.cachedTransform.rotation = Quaternion.Euler(Vector3.up * fAngle);
				}
                // Style changes only when bNewStyle is set, whereas NewPlayerEnter and
                // OldPlayerEnter always set the CeremonyOut style.
                if (bNewStyle)
                {
                    player.CurrentStyle = PlayerStyleType.CeremonyOut;
                }
            }
        }
    }
    //-------------------------------------------------------
    public override void NewPlayerEnter(PlayerBase player)
    {
        if (player != null)
        {
            player.cachedTransform.position = m_TransPlayerPos[0].position;
            player.cachedTransform.rotation = m_TransPlayerPos[0].rotation;
            player.CurrentStyle = PlayerStyleType.CeremonyOut;
        }
    }
    //---------------------------------------------------------
    public override void OldPlayerEnter(PlayerBase player, CeremonyPlayerShowInfo playerInfo)
    {
        if (player != null && playerInfo != null)
        {
            // The position comes from the stored show info rather than from the stand point.
            player.cachedTransform.position = new Vector3(playerInfo.m_fPosX, playerInfo.m_fPosY, playerInfo.m_fPosZ);
            player.cachedTransform.rotation = Quaternion.Euler(Vector3.up * playerInfo.m_fOrient);
            player.CurrentStyle = PlayerStyleType.CeremonyOut;
        }
    }
    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        // Places every player at once with bRefresh false, then yields a single frame to fit the
        // coroutine interface.
        PlayerEnterScene(bNewStyle,false);
        yield return null;
    }
}
