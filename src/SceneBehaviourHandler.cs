/*
 * Drives what players see while they use a scene item. On start it saves where the player stood
 * and plays looping or one-shot animations, or sends HidePlayer for device 8. It then parents the
 * player to the item's move-to point and, for the main player, moves the camera there. On stop it
 * undoes each of these steps. DoBehaviour and StopBehaviour both reset m_Player and m_SceneItem
 * from their parameter, so the two calls share only m_OrgCamera and the position saved in the
 * AmusementData guest record. A stop restores the camera rotation correctly only if a start for
 * the main player ran before it.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Amusement;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Logic;

/// <summary>
/// 场景交互表现控制
/// </summary>
public class SceneBehaviourHandler : MonoBehaviour {
    private PlayerBase m_Player = null; // 当前操作玩家
    private ISceneItem m_SceneItem = null; // 正在交互的道具
    /// <summary>
    /// Saved by MoveCamera and applied again by FreeCamera. Clear leaves it alone, so it carries
    /// over from a start to the stop that follows it.
    /// </summary>
    private Quaternion m_OrgCamera = new Quaternion(0, 0, 0, 0); // 相机初始朝向
    /// <summary>
    /// Starts the behaviour configured on param.m_SceneItem and does nothing when the item or its
    /// SceneBehaviour is null. Otherwise param.m_Player must be non-null, because its RoleID is
    /// read without a check. Each case sends PrepareUseAmusementItem with the item's UI type only
    /// when the acting player's RoleID equals AmusementData.m_MeInfo.m_RoleId, so the message goes
    /// out for the local player's own actions only.
    /// </summary>
    private void DoBehaviour(SceneBehaviourParam param) {
        // Drops the previous player and item before taking the new ones, so nothing from an
        // earlier call is reused.
        Clear();
        m_Player = param.m_Player;
        m_SceneItem = param.m_SceneItem;
        if (m_SceneItem != null && m_SceneItem.SceneBehaviour != null) {
            // The ID is cast to byte and compared with byte-cast enum members; an ID that matches
            // no case is ignored.
            byte behaviourId = (byte)m_SceneItem.SceneBehaviour.BehaviourID;
            switch(behaviourId) {
                case (byte)BehaviourID.PlayerDanceOnDevice:
                    if (m_Player.RoleAttr.RoleID == AmusementData.m_MeInfo.m_RoleId) {
                        gameObject.SendMessage("PrepareUseAmusementItem", m_SceneItem.SceneBehaviour.BehaviourUIType, SendMessageOptions.DontRequireReceiver);
                    }
                    // Device 8 takes the follow path, which hides the player and parents them to
                    // the device without a looping animation. Other dance devices use the animated
                    // path with the partner relation type.
                    if (m_SceneItem.DeviceID == 8) {
                        PlayerFollowDevice();
                    } else {
                        PlayerMoveAndAnimation(param.m_PartnerType);
                    }
                    break;
                case (byte)BehaviourID.PlayerOneShotAnimation:
                    if (m_Player.RoleAttr.RoleID == AmusementData.m_MeInfo.m_RoleId) {
                        gameObject.SendMessage("PrepareUseAmusementItem", m_SceneItem.SceneBehaviour.BehaviourUIType, SendMessageOptions.DontRequireReceiver);
                    }
                    PlayerOneShotAnimationBehaviour(param.m_Duration);
                    break;
                case (byte)BehaviourID.PlayerExpressLoveOnDevice:
                    if (m_Player.RoleAttr.RoleID == AmusementData.m_MeInfo.m_RoleId) {
                        gameObject.SendMessage("PrepareUseAmusementItem", m_SceneItem.SceneBehaviour.BehaviourUIType, SendMessageOptions.DontRequireReceiver);
                    }
                    PlayerMoveAndAnimation(param.m_PartnerType);
                    break;
            }
        }
    }

    /// <summary>
    /// Undoes DoBehaviour by choosing the same branch from the behaviour ID and device 8, so the
    /// item passed here must match the one used to start. Each branch finishes its undo before it
    /// sends FinishUseAmusementItem, and that message is sent for the local player only.
    /// </summary>
    private void StopBehaviour(SceneBehaviourParam param) {
        Clear();
        m_Player = param.m_Player;
        m_SceneItem = param.m_SceneItem;
        if (m_SceneItem != null && m_SceneItem.SceneBehaviour != null) {
            byte behaviourId = (byte)m_SceneItem.SceneBehaviour.BehaviourID;
            switch (behaviourId) {
                case (byte)BehaviourID.PlayerDanceOnDevice:
                    if (m_SceneItem.DeviceID == 8) {
                        DisPlayerFollowDevice();
                    } else {
                        DisPlayerMoveAndAnimation();
                    }
                    if (m_Player.RoleAttr.RoleID == AmusementData.m_MeInfo.m_RoleId) {
                        gameObject.SendMessage("FinishUseAmusementItem", SendMessageOptions.DontRequireReceiver);
                    }
                    break;
                case (byte)BehaviourID.PlayerOneShotAnimation:
                    DisPlayerOneShotAnimationBehaviour();
                    if (m_Player.RoleAttr.RoleID == AmusementData.m_MeInfo.m_RoleId) {
                        gameObject.SendMessage("FinishUseAmusementItem", SendMessageOptions.DontRequireReceiver);
                    }
                    break;
                case (byte)BehaviourID.PlayerExpressLoveOnDevice:
                    DisPlayerMoveAndAnimation();
                    if (m_Player.RoleAttr.RoleID == AmusementData.m_MeInfo.m_RoleId) {
                        gameObject.SendMessage("FinishUseAmusementItem", SendMessageOptions.DontRequireReceiver);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Only the references are dropped; a camera or player still parented to the item is not put
    /// back here.
    /// </summary>
    private void OnDestroy() {
        Clear();
    }

    private void Clear() {
        m_Player = null;
        m_SceneItem = null;
    }

    /// <summary>
    /// Called only for the main player. It saves the camera rotation, parents the camera to the
    /// item's move-to transform and sets the local rotation from the item's CameraRotate Euler
    /// angles; for example (10, 180, 0) tilts the camera 10° and turns it round relative to that
    /// point. With no current scene or camera control nothing runs, and m_OrgCamera keeps its old
    /// value.
    /// </summary>
    private void MoveCamera() {
        if (CSceneBehaviour.Current != null && CSceneBehaviour.Current.CameraControl != null) {
            m_OrgCamera = CSceneBehaviour.Current.CameraControl.Trans.rotation;
            Transform newParent = m_SceneItem.SceneBehaviour.GetPlayerMoveToTrans();
            Command_SetParent command1 = new Command_SetParent(CSceneBehaviour.Current.CameraControl.Trans, newParent);
            command1.Execute();
            Command_SetLocalRotation command2 = new Command_SetLocalRotation(CSceneBehaviour.Current.CameraControl.Trans, Quaternion.Euler(m_SceneItem.CameraRotate));
            command2.Execute();
            // For device 5 the camera is detached again right after being posed, so it is no
            // longer a child of the item's transform.
            if (m_SceneItem.DeviceID == 5) {
                Command_SetParent command3 = new Command_SetParent(CSceneBehaviour.Current.CameraControl.Trans, null);
                command3.Execute();
            } else if (m_SceneItem.DeviceID == 8) {
                CSceneCamera sceneCamera = CSceneBehaviour.Current.CameraControl as CSceneCamera;
                if (sceneCamera != null) {
                    sceneCamera.SpringControl.PlayerTran = null; // 交互时禁止摄像机跟随走动
                }
            }
        }
    }

    /// <summary>
    /// Reverses MoveCamera by detaching the camera first and then setting the saved rotation; with
    /// no parent, the local rotation is also the world rotation. The method reads m_SceneItem, so
    /// it must run before Clear. For device 8, spring following is pointed back at the main
    /// player's cached transform.
    /// </summary>
    private void FreeCamera() {
        if (CSceneBehaviour.Current != null && CSceneBehaviour.Current.CameraControl != null) {
            Command_SetParent command1 = new Command_SetParent(CSceneBehaviour.Current.CameraControl.Trans, null);
            command1.Execute();
            Command_SetLocalRotation command2 = new Command_SetLocalRotation(CSceneBehaviour.Current.CameraControl.Trans, m_OrgCamera);
            command2.Execute();
            if (m_SceneItem.DeviceID == 8) {
                CSceneCamera sceneCamera = CSceneBehaviour.Current.CameraControl as CSceneCamera;
                if (sceneCamera != null) {
                    sceneCamera.SpringControl.PlayerTran = CommonLogicData.MainPlayer.cachedTransform; // 摄像机跟随恢复
                }
            }
            m_OrgCamera = new Quaternion(0, 0, 0, 0);
        }
    }

    /// <summary>
    /// Runs a looping interaction on a device. It copies the player's world position and Y angle
    /// into their guest record, skipping this when no record exists; DisPlayerMoveAndAnimation
    /// later reads that record to put the player back. Only yaw is kept, so pitch and roll are not
    /// restored. The method then picks the animations, moves the player onto the item and, for the
    /// main player, moves the camera.
    /// </summary>
    private void PlayerMoveAndAnimation(byte relationType) {
        AmusementPlayer player = AmusementData.GetAmusementGuestById(m_Player.RoleAttr.RoleID);
        if (player != null) {
            player.m_fPosX = m_Player.cachedTransform.position.x;
            player.m_fPosY = m_Player.cachedTransform.position.y;
            player.m_fPosZ = m_Player.cachedTransform.position.z;
            player.m_fOrient = m_Player.cachedTransform.rotation.eulerAngles.y;
        }

        // 获取交互表现
        string boyAni = m_SceneItem.SceneBehaviour.GetBoyAnimation();
        string girlAni = m_SceneItem.SceneBehaviour.GetGirlAnimation();
        string boyCoupleAni = m_SceneItem.SceneBehaviour.GetBoyCoupleAnimation(relationType);
        string girlCoupleAni = m_SceneItem.SceneBehaviour.GetGirlCoupleAnimation(relationType);
        if (string.IsNullOrEmpty(boyCoupleAni)) {
            boyCoupleAni = boyAni; // 若未配置情侣组合动作表现，读取单人动作表现
        }
        if (string.IsNullOrEmpty(girlCoupleAni)) {
            girlCoupleAni = girlAni; // 若未配置情侣组合动作表现，读取单人动作表现
        }

        // Only the first other player on the same ItemIndex counts as the partner. Each of the
        // pair plays the couple clip for their own gender: a boy and a girl get boyCoupleAni and
        // girlCoupleAni, while two girls both get girlCoupleAni. With no other player, or an ID
        // with no PlayerBase, the player plays the solo clip.
        List<uint> partnerIdList = AmusementData.GetOtherPlayerOnItem(m_SceneItem.ItemIndex, m_Player.RoleAttr.RoleID); // 检查同交互道具的是否有其他玩家
       if (partnerIdList.Count > 0) {
           PlayerBase partner = AmusementData.GetAmusementPlayerById(partnerIdList[0]);
           if (partner != null) {
               string ani1 = m_Player.RoleAttr.IsBoy ? boyCoupleAni : girlCoupleAni;
               string ani2 = partner.RoleAttr.IsBoy ? boyCoupleAni : girlCoupleAni;
               // 播放组合动作
               Command_PlayerAnimation playCommand1 = new Command_PlayerAnimation(m_Player, ani1, 0, WrapMode.Loop);
               playCommand1.Execute();
               Command_PlayerAnimation playCommand2 = new Command_PlayerAnimation(partner, ani2, 0, WrapMode.Loop);
               playCommand2.Execute();

               // The effect plays only in the couple branch, so a player expressing love alone
               // gets no effect.
               if (m_SceneItem.SceneBehaviour.BehaviourID == BehaviourID.PlayerExpressLoveOnDevice) {
                   PlayExpressLoveEffect(relationType); // 表白和接受大地观景的增加特效表现
               }
           } else { // 被邀请者不在位置上了，只能进行单人交互
               string ani = m_Player.RoleAttr.IsBoy ? boyAni : girlAni;
               Command_PlayerAnimation playCommand = new Command_PlayerAnimation(m_Player, ani, 0, WrapMode.Loop);
               playCommand.Execute();
           }
       } else {
           string ani = m_Player.RoleAttr.IsBoy ? boyAni : girlAni;
           Command_PlayerAnimation playCommand = new Command_PlayerAnimation(m_Player, ani, 0, WrapMode.Loop);
           playCommand.Execute();
       }
       // 移动玩家
       Transform newParent = m_SceneItem.SceneBehaviour.GetPlayerMoveToTrans();
       Command_SetParent moveCommand1 = new Command_SetParent(m_Player.cachedTransform, newParent);
       moveCommand1.Execute();
       Command_SetLocalPosition moveCommand2 = new Command_SetLocalPosition(m_Player.transform, Vector3.zero);
       moveCommand2.Execute();
       Command_SetLocalRotation moveCommand3 = new Command_SetLocalRotation(m_Player.cachedTransform, Quaternion.Euler(Vector3.up));
       moveCommand3.Execute();

       // 镜头
       if (CommonLogicData.IsMainPlayer(m_Player.RoleAttr.RoleID)) {
           MoveCamera();
       }
    }

    /// <summary>
    /// Reverses PlayerMoveAndAnimation. The animation is stopped, and the player is detached and
    /// put back at the saved position and yaw, only when a guest record exists. With no parent,
    /// local position equals world position, so a start at (3, 0, -7) with yaw 90 returns the
    /// player to (3, 0, -7), turned 90° about Y.
    /// </summary>
    private void DisPlayerMoveAndAnimation() {
        AmusementPlayer player = AmusementData.GetAmusementGuestById(m_Player.RoleAttr.RoleID);
        if (player != null) {
            // 移动玩家
            Command_StopPlayerAnimation stopPlayCommand = new Command_StopPlayerAnimation(m_Player);
            stopPlayCommand.Execute();
            Command_SetParent moveCommand1 = new Command_SetParent(m_Player.cachedTransform, null);
            moveCommand1.Execute();
            Command_SetLocalPosition moveCommand2 = new Command_SetLocalPosition(m_Player.cachedTransform, new Vector3(player.m_fPosX, player.m_fPosY, player.m_fPosZ));
            moveCommand2.Execute();
            Command_SetLocalRotation moveCommand3 = new Command_SetLocalRotation(m_Player.cachedTransform, Quaternion.Euler(Vector3.up * player.m_fOrient));
            moveCommand3.Execute();
        }

        // A partner still on the item is switched from the couple clip back to the solo clip for
        // their gender, so they keep interacting alone.
        List<uint> playerIdList = AmusementData.GetOtherPlayerOnItem(m_SceneItem.ItemIndex, m_Player.RoleAttr.RoleID);// 恢复另一个互动玩家的动作表现
        if (playerIdList.Count > 0) {
            PlayerBase receiver = AmusementData.GetAmusementPlayerById(playerIdList[0]);
            if (receiver != null) {
                string boyAni = m_SceneItem.SceneBehaviour.GetBoyAnimation();
                string girlAni = m_SceneItem.SceneBehaviour.GetGirlAnimation();
                string receverAni = receiver.RoleAttr.IsBoy ? boyAni : girlAni;
                Command_PlayerAnimation playCommand = new Command_PlayerAnimation(receiver, receverAni, 0, WrapMode.Loop);
                playCommand.Execute();
            }
        }

        // 恢复镜头
        if (CommonLogicData.IsMainPlayer(m_Player.RoleAttr.RoleID)) {
            FreeCamera();
        }
    }

    /// <summary>
    /// Works like PlayerMoveAndAnimation but has no partner. It saves the position for the later
    /// restore and plays a single clip with WrapMode.Once for the given duration. It then moves the
    /// player onto the item and, for the main player, moves the camera.
    /// </summary>
    private void PlayerOneShotAnimationBehaviour(float duration) {
        AmusementPlayer player = AmusementData.GetAmusementGuestById(m_Player.RoleAttr.RoleID);
        if (player != null) {
            player.m_fPosX = m_Player.cachedTransform.position.x;
            player.m_fPosY = m_Player.cachedTransform.position.y;
            player.m_fPosZ = m_Player.cachedTransform.position.z;
            player.m_fOrient = m_Player.cachedTransform.rotation.eulerAngles.y;
        }

        // 获取交互表现
        string boyAni = m_SceneItem.SceneBehaviour.GetBoyAnimation();
        string girlAni = m_SceneItem.SceneBehaviour.GetGirlAnimation();
        string ani = m_Player.RoleAttr.IsBoy ? boyAni : girlAni;

        // 角色播放一次性表现
        Command_PlayerAnimation playCommand = new Command_PlayerAnimation(m_Player, ani, duration, WrapMode.Once);
        playCommand.Execute();

        // 移动玩家
        Transform newParent = m_SceneItem.SceneBehaviour.GetPlayerMoveToTrans();
        Command_SetParent moveCommand1 = new Command_SetParent(m_Player.cachedTransform, newParent);
        moveCommand1.Execute();
        Command_SetLocalPosition moveCommand2 = new Command_SetLocalPosition(m_Player.cachedTransform, Vector3.zero);
        moveCommand2.Execute();
        Command_SetLocalRotation moveCommand3 = new Command_SetLocalRotation(m_Player.cachedTransform, Quaternion.Euler(Vector3.up));
        moveCommand3.Execute();

        if (CommonLogicData.IsMainPlayer(m_Player.RoleAttr.RoleID)) {
            MoveCamera();
        }
    }

    /// <summary>
    /// Reverses PlayerOneShotAnimationBehaviour in the same way as DisPlayerMoveAndAnimation, but
    /// leaves any other player on the item untouched.
    /// </summary>
    private void DisPlayerOneShotAnimationBehaviour() {
        AmusementPlayer player = AmusementData.GetAmusementGuestById(m_Player.RoleAttr.RoleID);
        if (player != null) {
            // 移动玩家
            Command_StopPlayerAnimation stopPlayCommand = new Command_StopPlayerAnimation(m_Player);
            stopPlayCommand.Execute();
            Command_SetParent moveCommand1 = new Command_SetParent(m_Player.cachedTransform, null);
            moveCommand1.Execute();
            Command_SetLocalPosition moveCommand2 = new Command_SetLocalPosition(m_Player.cachedTransform, new Vector3(player.m_fPosX, player.m_fPosY, player.m_fPosZ));
            moveCommand2.Execute();
            Command_SetLocalRotation moveCommand3 = new Command_SetLocalRotation(m_Player.cachedTransform, Quaternion.Euler(Vector3.up * player.m_fOrient));
            moveCommand3.Execute();
        }

        // 恢复镜头
        if (CommonLogicData.IsMainPlayer(m_Player.RoleAttr.RoleID)) {
            FreeCamera();
        }
    }

    /// <summary>
    /// Reached only for device 8. The player is sent HidePlayer and parented to the move-to
    /// transform with zero offset, so the device carries them; no animation command runs here.
    /// </summary>
    private void PlayerFollowDevice() {
        // 角色跟随道具，道具关联了角色动作表现，不需要额外的交互动作了
        m_Player.SendMessage("HidePlayer", SendMessageOptions.DontRequireReceiver);
        Transform newParent = m_SceneItem.SceneBehaviour.GetPlayerMoveToTrans();
        Command_SetParent moveCommand1 = new Command_SetParent(m_Player.cachedTransform, newParent);
        moveCommand1.Execute();
        Command_SetLocalPosition moveCommand2 = new Command_SetLocalPosition(m_Player.cachedTransform, Vector3.zero);
        moveCommand2.Execute();
        Command_SetLocalRotation moveCommand3 = new Command_SetLocalRotation(m_Player.cachedTransform, Quaternion.Euler(Vector3.up));
        moveCommand3.Execute();

        if (CommonLogicData.IsMainPlayer(m_Player.RoleAttr.RoleID)) {
            MoveCamera();
        }
    }

    /// <summary>
    /// Reverses PlayerFollowDevice. It shows the player, places them on the scene's undersea boat
    /// dock transform with zero offset, and then detaches them. When the scene has no
    /// AmusementScene, the dock step is skipped and the player is only detached.
    /// </summary>
    private void DisPlayerFollowDevice() {
        // 角色跟随道具，道具关联了角色动作表现，不需要额外的交互动作了
        m_Player.SendMessage("ShowPlayer", SendMessageOptions.DontRequireReceiver);
        if (CSceneBehaviour.Current != null) {
            AmusementScene scene = CSceneBehaviour.Current.gameObject.GetComponent<AmusementScene>();
            if (scene != null) {
                Transform transPoint = null;
                if (m_SceneItem.DeviceID == 8) {
                    transPoint = scene.GetUnderseaBoatDockTrans();
                }
                Command_SetParent moveCommand1 = new Command_SetParent(m_Player.cachedTransform, transPoint);
                moveCommand1.Execute();
                Command_SetLocalPosition moveCommand2 = new Command_SetLocalPosition(m_Player.cachedTransform, Vector3.zero);
                moveCommand2.Execute();
                Command_SetLocalRotation moveCommand3 = new Command_SetLocalRotation(m_Player.cachedTransform, Quaternion.Euler(Vector3.up));
                moveCommand3.Execute();
            }
        }

        Command_SetParent moveCommand4 = new Command_SetParent(m_Player.cachedTransform, null);
        moveCommand4.Execute();
        // For the main player, the camera is restored and RequestSyncMoveInfo is sent to the
        // player object, both after the player has been detached.
        if (CommonLogicData.IsMainPlayer(m_Player.RoleAttr.RoleID)) {
            FreeCamera();
            m_Player.SendMessage("RequestSyncMoveInfo", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Relation type 1 plays the express-love effect and 2 plays the show-love effect; any other
    /// value plays nothing. Looping is turned off first so the effect plays through once.
    /// </summary>
    private void PlayExpressLoveEffect(byte relationType) {
        ParticleSystem loveEffect = null;
        if (relationType == 1) {
            loveEffect = m_SceneItem.SceneBehaviour.GetExpressLoveEffect();
        } else if(relationType == 2) {
            loveEffect = m_SceneItem.SceneBehaviour.GetShowLoveEffect();
        }
        if (loveEffect != null) {
            loveEffect.loop = false;
            loveEffect.Play();
        }
    }
}
