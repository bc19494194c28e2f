/*
 * Wraps single actions on players and transforms as objects whose virtual Execute runs later, so a
 * caller can build them now and apply them afterwards. Each subclass stores its target and
 * arguments in its constructor and touches the scene only when Execute is called; the base Execute
 * does nothing. Player commands go through Unity's SendMessage with DontRequireReceiver, so no
 * error is raised if no component on the player handles the message. Transform commands assign
 * parent, local position or local rotation directly.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.Setting;

public class Command
{
    public virtual void Execute()
    {
    }
}

public class Command_PlayerAnimation : Command
{
    private PlayerBase m_Player;
    private AmuseAniEventParam m_Param;

    public Command_PlayerAnimation(PlayerBase player, string aniName, float duration, WrapMode mode)
    {
        m_Player = player;

        // A new parameter object per command, so each command keeps its own animation name,
        // duration and wrap mode until Execute hands it over.
        m_Param = new AmuseAniEventParam();

        m_Param.m_AniName = aniName;
        m_Param.m_Duration = duration;
        m_Param.m_WrapMode = mode;
    }

    public override void Execute()
    {
        // SendMessage calls PlayBehaviourAnimation on every component of the player's GameObject
        // that defines it, passing m_Param as the single argument.
        m_Player.SendMessage("PlayBehaviourAnimation", m_Param, SendMessageOptions.DontRequireReceiver);
    }
}

public class Command_StopPlayerAnimation : Command
{
    private PlayerBase m_Player;

    public Command_StopPlayerAnimation(PlayerBase player)
    {
        m_Player = player;
    }

    public override void Execute()
    {
        m_Player.SendMessage("StopBehaviourAnimation", SendMessageOptions.DontRequireReceiver);
    }
}

public class Command_SetParent : Command
{
    private Transform m_Trans;
    private Transform m_Parent;

    public Command_SetParent(Transform objTrans, Transform parTrans)
    {
        m_Trans = objTrans;
        m_Parent = parTrans;
    }

    public override void Execute()
    {
        // Assigning Transform.parent keeps the object's world position; a null m_Parent moves the
        // object to the scene root.
        m_Trans.parent = m_Parent;
    }
}

public class Command_SetLocalPosition : Command
{
    private Transform m_Trans;
    private Vector3 m_Position = Vector3.zero;

    public Command_SetLocalPosition(Transform objTrans, Vector3 position)
    {
        m_Trans = objTrans;
        this.m_Position = position;
    }

    public override void Execute()
    {
        m_Trans.localPosition = this.m_Position;
    }
}

public class Command_SetLocalRotation : Command
{
    private Transform m_Trans;
    /// <summary>
    /// The constructor always replaces this all-zero initial value with its argument.
    /// </summary>
    private Quaternion m_Rotation = new Quaternion(0, 0, 0, 0);

    public Command_SetLocalRotation(Transform objTrans, Quaternion rotation)
    {
        m_Trans = objTrans;
        this.m_Rotation = rotation;
    }

    public override void Execute()
    {
        m_Trans.localRotation = this.m_Rotation;
    }
}
