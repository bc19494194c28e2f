/*
 * Style used when a player is in Divorce mode: the player walks, shows no chat bubble, and nothing
 * happens when the style is awoken or removed.
 */
using UnityEngine;
using PrideLor.Client.Common;
public class PlayerDivorceStyle : PlayerStyle
{
    public override PlayerStyleType StyleType
    {
        get
        {
            return PlayerStyleType.Divorce;
        }
    }
    public override PlayerMoveType StyleMoveType
    {
        get
        {
            return PlayerMoveType.Walk;
        }
    }
    public override bool NeedChatBubble
    {
        get
        {
            return false;
        }
    }
    public override void OnAwake()
    {
    }
    public override void BeRemoved()
    {
    }
}
