/*
 * Places players in the wedding banquet scene and shows a lantern game result. On Awake,
 * WeddingOutScene points the scene camera's spring control at the main player. On entry it puts
 * the main player at the origin facing 180 degrees and every other player at its stored position
 * and orientation. LanternResultUI_Control reads LanternData to send a win or lose FSM event and
 * fill two score labels.
 */
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Data;
using PrideLor.Client.Data.GeneEffect;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Wedding;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Wedding;
using UnityEngine;

/// <summary>
/// 婚宴/ 婚礼场景脚本
/// </summary>
public class WeddingOutScene : IWeddingOutScene
{
    /// <summary>
    /// Only set when the current scene's camera control is a CSceneCamera; its spring control then
    /// follows the main player's cached transform.
    /// </summary>
    private CSceneCamera m_SceneCamera;

    public WeddingOutScene()
        : base()
    {
    }

    void Awake()
    {
        if (CSceneBehaviour.Current != null)
        {
            m_SceneCamera = CSceneBehaviour.Current.CameraControl as CSceneCamera;
            PlayerBase gtMainPlayer = CommonLogicData.MainPlayer;
            if (m_SceneCamera != null && gtMainPlayer != null)
            {
                m_SceneCamera.SpringControl.PlayerTran = gtMainPlayer.cachedTransform;
            }
        }
    }

    public void PlayerEnterScene(bool bNewStyle)
    {
        List<PlayerBase> playerList = MyWeddingRoomData.m_WeddingPlayer;
        foreach (PlayerBase newPlayer in playerList)
        {
            Transform cachedTran = newPlayer.cachedTransform;
            Vector3 pos;
            float ori;

            // The main player always starts at the origin facing 180 degrees. Others keep their
            // stored position and orientation, raised by 0.01 on y, so a stored (3,0,5) becomes
            // (3,0.01,5).
            if (CommonLogicData.IsMainPlayer(newPlayer.RoleAttr.RoleID))
            {
                pos = new Vector3(0, 0.01f, 0);
                ori = 180;
            }
            else
            {
                pos = newPlayer.RoleAttr.RolePosition;
                pos.y += 0.01f;
                ori = newPlayer.RoleAttr.RoleOrient;
            }

            cachedTran.position = pos;
            cachedTran.rotation = Quaternion.Euler(Vector3.up * ori);
            // bNewStyle only decides whether the WeddingOut style is applied; placement happens
            // either way.
            if (bNewStyle)
            {
                newPlayer.CurrentStyle = PlayerStyleType.WeddingOut;
            }
        }
    }
    /// <summary>
    /// Unlike PlayerEnterScene, a late arrival always goes to the origin facing 180 and always gets
    /// the WeddingOut style; nothing happens if either argument is null.
    /// </summary>
    public override void NewPlayerEnter(WeddingRoomPlayer playerData, PlayerBase player)
    {
        if (null != player && null != playerData)
        {
            Transform cachedTran = player.cachedTransform;
            Vector3 pos = new Vector3(0, 0.01f, 0);
            float ori = 180;

            cachedTran.position = pos;
            cachedTran.rotation = Quaternion.Euler(Vector3.up * ori);
 
            player.CurrentStyle = PlayerStyleType.WeddingOut;
        }
    }
    
    /// <summary>
    /// Placement runs synchronously; the single yield only hands one frame back to the caller.
    /// </summary>
    public override IEnumerator IEPlayerEnterScene(bool bNewStyle)
    {
        PlayerEnterScene(bNewStyle);
        yield return null;
    }

    
}

public class LanternResultUI_Control : MonoBehaviour
{
    [SerializeField]
    private PlayMakerFSM m_PlayerMaker = null;
    [SerializeField]
    private UILabel m_TargetLabel = null;
    [SerializeField]
    private UILabel m_DanceScore = null;

    /// <summary>
    /// The FSM receives win when LanternData.m_IsSuc is true and lose otherwise; each missing
    /// serialized reference is skipped on its own.
    /// </summary>
    public void InitLanternResult()
    {
        if (m_PlayerMaker != null)
        {
            if (LanternData.m_IsSuc)
            {
                m_PlayerMaker.SendEvent("win");
            }
            else
            {
                m_PlayerMaker.SendEvent("lose");
            }
        }

        if (m_TargetLabel != null)
        {
            m_TargetLabel.text = LanternData.MultiTargetMark.ToString();
        }

        if (m_DanceScore != null)
        {
            m_DanceScore.text = LanternData.PlayersMark.ToString();
        }

    }

    /// <summary>
    /// Only the two labels are cleared; the FSM is left in whatever state InitLanternResult put it.
    /// </summary>
    public void ClearLanternResult()
    {
        if (m_TargetLabel != null)
        {
            m_TargetLabel.text = null;
        }

        if (m_DanceScore != null)
        {
            m_DanceScore.text = null;
        }
    }
}
