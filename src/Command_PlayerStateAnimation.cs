/*
 * Packs an animation name, duration, wrap mode, finish callback and callback data into one
 * parameter object when constructed. Execute then hands that object to the player's GameObject
 * through Unity's SendMessage, aimed at a "PlayStateAnimation" method.
 */
using UnityEngine;

using PrideLor.Client.Logic.Amusement;

public class Command_PlayerStateAnimation : Command
{
    PlayerBase m_Player;
    AmuseAniEventParam m_Param;
    public Command_PlayerStateAnimation( PlayerBase player, string aniName, float duration, WrapMode mode, SceneBehaviourParam.OnFinished finish, object finishData )
    {
        m_Player = player;
        m_Param = new AmuseAniEventParam();
        m_Param.m_AniName = aniName;
        m_Param.m_Duration = duration;
        m_Param.m_WrapMode = mode;
        m_Param.m_Finish = finish;
        m_Param.m_FinishData = finishData;
    }
    public override void Execute()
    {
        // SendMessage calls the method on every MonoBehaviour of the player's GameObject.
        // DontRequireReceiver lets the call do nothing, without an error, when no component has
        // it.
        m_Player.SendMessage( "PlayStateAnimation", m_Param, SendMessageOptions.DontRequireReceiver );
    }
}
