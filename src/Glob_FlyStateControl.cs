/*
 * Shows and toggles whether the main player flies or walks. AttachFlyState syncs the button to the
 * player's current move type, or disables the button when the system default move type is not Fly.
 * Each click flips m_bFlyStateFlag, sets the player's move type, refreshes its move animation and
 * sends the new type with the scene ID over the network. In both methods the forbid sprite is
 * shown exactly when the flag is false, meaning not flying.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Logic;
using PrideLor.Client.Network.Player;

public class Glob_FlyStateControl : MonoBehaviour
{
    [SerializeField]
    private UISprite m_SprFlyForbid;
    [SerializeField]
    private UIImageButton m_ImageButton;

    [SerializeField]
    private SceneMove m_SceneId = SceneMove.None;
    /// <summary>
    /// True while the player is taken to be flying; it mirrors the forbid sprite's hidden state and
    /// is flipped on each click. With no main player, AttachFlyState leaves it unchanged.
    /// </summary>
    private bool m_bFlyStateFlag = true;

    public void SetSceneID(SceneMove sceneID)
    {
        m_SceneId = sceneID;
    }

    public void AttachFlyState()
    {
        PlayerMoveType moveType = PrideLor.Client.Network.SystemSetting.SystemManager.SysMgr.m_DefPlayerMoveType;

        if (moveType == PlayerMoveType.Fly)
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;

            if (mainPlayer != null)
            {
                // 已经是飞行状态
                if (mainPlayer.PlayerMoveType == PlayerMoveType.Fly)
                {
                    m_SprFlyForbid.gameObject.SetActive(false);
                    m_bFlyStateFlag = true;
                }
                else
                {
                    m_SprFlyForbid.gameObject.SetActive(true);
                    m_bFlyStateFlag = false;
                }
            }
        }
        else
        {
            m_ImageButton.isEnabled = false;
        }
    }

    // 飞行状态按钮点击事件
    private void OnFlyStateClickEvent()
    {
        PlayerMoveType moveType = PrideLor.Client.Network.SystemSetting.SystemManager.SysMgr.m_DefPlayerMoveType;

        if (moveType == PlayerMoveType.Fly)
        {
            PlayerBase mainPlayer = CommonLogicData.MainPlayer;

            if (mainPlayer != null && mainPlayer.RoleStyle != null)
            {
                // Flipping first means the branch below acts on the new state: true goes to Fly
                // and hides the sprite, false goes to Walk and shows it.
                m_bFlyStateFlag = !m_bFlyStateFlag;
                if (m_bFlyStateFlag)
                {
                    m_SprFlyForbid.gameObject.SetActive(false);
                    mainPlayer.PlayerMoveType = PlayerMoveType.Fly;
                }
                else
                {
                    m_SprFlyForbid.gameObject.SetActive(true);
                    mainPlayer.PlayerMoveType = PlayerMoveType.Walk;
                }

                //在游乐摇摆恢复走路状态
                if (m_SceneId == SceneMove.Amusement && PrideLor.Client.Logic.Amusement.AmusementData.m_MePoseID != 0)
                {
                    PrideLor.Client.Logic.Amusement.AmusementMgr.RequestStopPose();
                }

                mainPlayer.RoleStyle.ChangeMoveAnimation();

                // 发送切换行走飞行状态
                SendFlyStateMsg(mainPlayer.PlayerMoveType);
            }
        }
    }

    private void SendFlyStateMsg(PlayerMoveType moveType)
    {
        GameMsg_C2S_PlayerMoveType data = new GameMsg_C2S_PlayerMoveType();
        // The scene ID is narrowed to ushort and the move type to byte to fit the message fields.
        data.m_nSceneID = (ushort)m_SceneId;
        data.m_nMoveType = (byte)moveType;
        NetworkMgr.SendMsg(data);
    }
}
